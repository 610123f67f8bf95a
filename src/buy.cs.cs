/*
 * Buys the car currently selected on the arrow screen. On release it re-reads the coin balance,
 * and if the balance covers price[arrow_cars.portion_no] it deducts the cost and saves the new
 * balance and the owned flag. It then hides itself and the lock and shows the start widget. price
 * needs one entry per car, in the same order as arrow_cars.cars.
 */
using System;
using UnityEngine;

[Serializable]
public class buy : MonoBehaviour
{
    public Texture2D normal_texture;

    public Texture2D selectr_texture;

    public AudioClip btn_sound;

    public int total_doller;

    public int[] price;

    public GUITexture car_price;

    public Texture2D tex_price;

    public GUIText text_total;

    public GameObject lock_;

    public GameObject start_;

    public GameObject auto;

    public GameObject manual;

    public virtual void Start()
    {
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
                // A touch must begin and end on this button for the purchase to run; the texture
                // resets on any ended touch.
                if (touch.phase == TouchPhase.Began && GetComponent<GUITexture>().HitTest(touch.position))
                {
                    GetComponent<GUITexture>().texture = selectr_texture;
                    play_btn_sound();
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    if (GetComponent<GUITexture>().HitTest(touch.position)) ActionUp();
                    GetComponent<GUITexture>().texture = normal_texture;
                }
            }
        }
    }

    public virtual void OnMouseEnter()
    {
        if (!IsMobile()) GetComponent<GUITexture>().texture = selectr_texture;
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
        // The balance is read from preferences on every press instead of being kept between
        // presses.
        total_doller = PlayerPrefs.GetInt("TotalCoins", 0);
        Debug.Log("total_doller = " + total_doller + "price  = " + price[arrow_cars.portion_no]);
        // Example: 500 coins against a price of 300 leaves 200 saved. With 200 coins the purchase
        // is skipped, but the label below still shows the balance.
        if (total_doller >= price[arrow_cars.portion_no])
        {
            total_doller = total_doller - price[arrow_cars.portion_no];
            PlayerPrefs.SetInt("TotalCoins", total_doller);
            PlayerPrefs.SetInt("is_car_buyed" + arrow_cars.portion_no, 1);
            gameObject.active = false;
            lock_.active = false;
            // The bought car also becomes the current car, matching what arrow_cars writes when
            // browsing.
            PlayerPrefs.SetInt("currentcar", arrow_cars.portion_no);
            start_.active = true;
            car_price.texture = tex_price;
        }
        text_total.text = total_doller + string.Empty;
    }

    public virtual bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
