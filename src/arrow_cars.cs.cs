/*
 * Drives a car-selection screen from one arrow button. A tap steps a shared static index through
 * the cars array and shows the chosen car and its info texture. A tap is a touch on Android and a
 * mouse click elsewhere. The screen then shows either the lock and buy widgets or the play widget,
 * depending on the car's saved purchase flag. The index, and the "currentcar" preference written
 * from it, are also read by the buy button, which indexes its price array by the same value.
 */
using System;
using UnityEngine;

[Serializable]
public class arrow_cars : MonoBehaviour
{
    public Texture2D normal_texture;

    public Texture2D selectr_texture;

    public AudioClip btn_sound;

    /// <summary>
    /// Sets the direction of this instance: Next steps forward and also handles Escape, while Back
    /// steps backward.
    /// </summary>
    public Arrows btn = Arrows.Next;

    [NonSerialized]
    public static int portion_no;

    public GameObject lock_g;

    public GameObject buy_g;

    public GameObject play_g;

    public GUITexture gui_price;

    public Texture2D tex_buyed;

    /// <summary>
    /// Indexed by portion_no, so it needs one entry per car, in the same order as cars; Tex_car_in
    /// follows the same rule.
    /// </summary>
    public Texture2D[] tex_price;

    public string shop_type;

    public int current_car;

    private int total_coins;

    public GUIText text_total;

    public GameObject[] cars;

    public GUITexture GUI_car_info;

    public Texture2D[] Tex_car_in;

    private int abc;

    public GUITexture gui_next;

    public GUITexture gui_back;

    [NonSerialized]
    public static int total_level_unlock = 10;

    public virtual void Start()
    {
        portion_no = 0;
        gui_back.enabled = false;
        total_coins = PlayerPrefs.GetInt("TotalCoins", 0);
        text_total.text = total_coins + string.Empty;
        // Car 0 is marked owned on every start, so the first car can always be played without
        // buying it.
        PlayerPrefs.SetInt(shop_type + 0, 1);
        PlayerPrefs.SetInt("is_car_buyed" + 0, 1);
        PlayerPrefs.SetInt("currentcar", portion_no);
        GUI_car_info.texture = Tex_car_in[portion_no];
        // The same owned-or-locked switch is repeated in ActionUp after each step.
        if (PlayerPrefs.GetInt("is_car_buyed" + portion_no) == 1)
        {
            lock_g.active = false;
            gui_price.texture = tex_buyed;
            buy_g.active = false;
            play_g.active = true;
        }
        else
        {
            play_g.active = false;
            lock_g.active = true;
            gui_price.texture = tex_price[portion_no];
            buy_g.active = true;
        }
    }

    public virtual void play_btn_sound()
    {
        if (PlayerPrefs.GetInt("sound") == 1) GetComponent<AudioSource>().PlayOneShot(btn_sound);
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                // Press and release are handled apart: a touch that begins on the button
                // highlights it, and the action runs only if the touch also ends on it.
                if (touch.phase == TouchPhase.Began && GetComponent<GUITexture>().HitTest(touch.position))
                {
                    GetComponent<GUITexture>().texture = selectr_texture;
                    play_btn_sound();
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    if (GetComponent<GUITexture>().HitTest(touch.position)) ActionUp();
                    // The normal texture is restored on every ended touch, even one that ends
                    // outside the button.
                    GetComponent<GUITexture>().texture = normal_texture;
                }
            }
        }
        // On Android, Escape is the back key; only the Next instance checks it, so the menu is
        // loaded by one handler.
        if (btn == Arrows.Next && IsMobile())
        {
            if (Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("mainmenu");
        }
    }

    public virtual void OnMouseEnter()
    {
        if (!IsMobile())
        {
            GetComponent<GUITexture>().texture = selectr_texture;
            play_btn_sound();
        }
    }

    public virtual void OnMouseExit()
    {
        if (!IsMobile()) GetComponent<GUITexture>().texture = normal_texture;
    }

    public virtual void OnMouseUp()
    {
        if (!IsMobile()) ActionUp();
    }

    public virtual void ActionUp()
    {
        // The outgoing car is hidden before the index moves. The step is clamped, so at either end
        // the same car is hidden and shown again.
        cars[portion_no].SetActive(false);
        switch (btn)
        {
            case Arrows.Next:
            {
                if (portion_no < cars.Length - 1)
                    ++portion_no;
                break;
            }
            case Arrows.Back:
            {
                if (portion_no > 0)
                    --portion_no;
                break;
            }
        }
        PlayerPrefs.SetInt("currentcar", portion_no);
        cars[portion_no].SetActive(true);
        GUI_car_info.texture = Tex_car_in[portion_no];
        if (PlayerPrefs.GetInt("is_car_buyed" + portion_no) == 1)
        {
            lock_g.active = false;
            gui_price.texture = tex_buyed;
            buy_g.active = false;
            play_g.active = true;
        }
        else
        {
            play_g.active = false;
            lock_g.active = true;
            gui_price.texture = tex_price[portion_no];
            buy_g.active = true;
        }
        // With 3 cars, index 0 enables only Next, index 2 enables only Back, and index 1 enables
        // both. With one car, index 0 takes the first branch.
        if (portion_no == 0)
        {
            gui_next.enabled = true;
            gui_back.enabled = false;
        }
        else if (portion_no == cars.Length - 1)
        {
            gui_next.enabled = false;
            gui_back.enabled = true;
        }
        else
        {
            gui_next.enabled = true;
            gui_back.enabled = true;
        }
    }

    public virtual bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
