/*
 * Runs one in-game button whose sPause value in btn chooses the action: pause and resume by
 * toggling windows and Time.timeScale, leave or replay by loading a scene, raise the saved unlock
 * count, or instantiate Ball. Input follows the same touch-then-ActionUp pattern as the menu
 * buttons, with mouse events used only off Android. Level_no is copied from levelno's static
 * level_no at Start.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {

public sPause btn;
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public AudioSource audio_source;
	public static bool is_btn_press;
	public GameObject Play_window;
	public GameObject Loaing_window;
	public GameObject window_Pause;
	public int Level_no;
	public GameObject Ball;
	public Transform start_position;

	public Animation tank;
	public PauseMenu(){
		
		btn = sPause.Mainmenu;


	}	
	
	public virtual void Start () {

		// The level picked in the picker, kept by levelno across the scene load.
		Level_no = levelno.level_no;
		
		
		
	}
	public virtual void Pause()
	{
		is_btn_press =false;
		
		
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
				if(t.phase ==TouchPhase.Began && GetComponent<GUITexture>().HitTest(t.position))
				{
					GetComponent<GUITexture>().texture =selectr_texture;
					play_btn_sound();
				}
				if(t.phase ==TouchPhase.Ended)
				{
					if(GetComponent<GUITexture>().HitTest(t.position))
					{
						ActionUp();
					}
					
					GetComponent<GUITexture>().texture =normal_texture;
				}
			}
		}
		if(btn ==sPause.Mainmenu && !is_btn_press && Input.GetKeyDown(KeyCode.Escape))
		{
			 Application.Quit();
		}
	}
	public virtual void OnMouseEnter()
	{
		
		if(!IsMobile())
			GetComponent<GUITexture>().texture =selectr_texture;
	}
	public virtual void OnMouseExit()
	{
		if(!IsMobile())
			GetComponent<GUITexture>().texture =normal_texture;
	}
	public virtual void OnMouseUp()
	{
		if(!( is_btn_press) && !IsMobile())
		{
			ActionUp();	
			play_btn_sound();

		}
		
	}
	public virtual void ActionUp()
	{
		switch(btn)
		{
		  case sPause.Mainmenu:
				// Time.timeScale is global and survives scene loads, so each leaving case sets it
				// back to 1, or the next scene would stay frozen after a pause.
				Time.timeScale =1;
		   		 Application.LoadLevel(0);	
			break;
		  case sPause.Replay:
				Time.timeScale =1;
		 		 Application.LoadLevel("Level 9");	

			break; 
		  case sPause.Pause:
			
					Play_window.active =false;
			        window_Pause.active =true;
			   		 // Zero stops time-scaled updates and physics; Resume restores 1.
			   		 Time.timeScale =0;

			break;
		  case sPause.Resume:
		   			
					Play_window.active =true;
			        window_Pause.active =false;
			   		 Time.timeScale =1;

			break; 
		   case sPause.Next:
		   		// Unlocks the level after the one just played and never lowers the count: with 7
		   		// saved and Level_no 4 it stays 7, and with Level_no 9 it becomes 10.
		   		PlayerPrefs.SetInt("Total_unlock_levels",Mathf.Max(PlayerPrefs.GetInt("Total_unlock_levels"),Level_no+1));
					Application.LoadLevel(0);	
					Time.timeScale =1;

			break;


		  case sPause.Fire:
				Vector3 v_pos   = new Vector3();
				v_pos.x =start_position.position.x ;
				// Spawns 5 units up and 15 ahead on z from start_position: from (2,0,10) the ball
				// appears at (2,5,25).
				v_pos.y =start_position.position.y + 5 ;
				v_pos.z =start_position.position.z + 15;

			 	Object.Instantiate(Ball, v_pos,Quaternion.identity) ;

			break;
		
		}
		
	}
	public virtual bool IsMobile()
	{
		return Application.platform == RuntimePlatform.Android ;
	}
	public virtual IEnumerator reset()
	{
		yield return new WaitForSeconds(0.2f);
		is_btn_press =false;
	}
}
