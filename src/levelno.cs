/*
 * Acts as one level slot in the picker: its page-local LevelIndex plus arrow's static page number
 * gives the level, which ActionUp stores in the static level_no for the next scene and opens only
 * when unlocked. Touches only highlight the slot; the level opens through OnMouseUp, which has no
 * platform check.
 */
using UnityEngine;

public class levelno : MonoBehaviour {

public Texture2D normal_texture;
public Texture2D selectr_texture;
public GUITexture btn_gui;
	public AudioSource audio_source;
	public int LevelIndex;
	public static int level_no;
	public GameObject Loading_window;
	public levelno(){
		LevelIndex=1;
	}	

	public static int total_level_unlock =10;
	public virtual void Start () {

      getunlocklevels();

	}
public virtual void play_btn_sound()
	{
		if(PlayerPrefs.GetInt("sound")==1){
			audio_source.Play();		
		}
		
		
	}

	public virtual void Update () {
	
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				// Locked slots get no highlight, by the same level test ActionUp uses.
				if(t.phase ==TouchPhase.Began && GetComponent<GUITexture>().HitTest(t.position) && LevelIndex + arrow.portion_no *16 <=  total_level_unlock)
				{
					btn_gui.texture =selectr_texture;
					play_btn_sound();
				}
				if(t.phase ==TouchPhase.Ended && LevelIndex + arrow.portion_no *16 <=  total_level_unlock)
				{
		 			 	btn_gui.texture =normal_texture;
				}
				
			}
		}
	}
	public virtual void OnMouseEnter()
	{
		if(!IsMobile())
		{
		 	btn_gui.texture =selectr_texture;
		play_btn_sound();

		}
	}
	public virtual void OnMouseExit()
	{
		if(!IsMobile())
		btn_gui.texture =normal_texture;
	}
	public virtual void OnMouseUp()
	{
		ActionUp();
	}
	public virtual void ActionUp()
	{
		// Pages count 16 levels each: LevelIndex 3 on page 1 gives level 19, which PauseMenu later
		// reads as Level_no.
		level_no =LevelIndex + arrow.portion_no *16;
		
		Debug.Log("levelno= "+ level_no);
		if(level_no <= total_level_unlock)
			{

					Loading_window.active = true;

        			Debug.Log("levelno  d= "+ level_no);
					Application.LoadLevel("final 26");

			}
		
	}
	 public virtual void getunlocklevels()
	 {
		 // Reads the count that PauseMenu's Next action raises; before one is saved, only level 1 is
		 // unlocked, as arrow saves on the first run.
		 total_level_unlock = PlayerPrefs.GetInt("Total_unlock_levels", 1);

	 }
	 public virtual bool IsMobile()
	 {
		 return Application.platform == RuntimePlatform.Android ;
	 }
}
