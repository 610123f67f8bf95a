/*
 * Handles one menu button whose Status in btn picks what ActionUp does: load a scene, swap the car
 * and scene panels, open a store page or send a share message. Touches are read in Update on every
 * device, and mouse events only off Android; both paths end in ActionUp. The static is_btn_press
 * is shared by all buttons, and once a load starts it blocks mouse presses and Escape quitting.
 */
using UnityEngine;
using System.Collections;



public class Menu : MonoBehaviour {
	public Status btn;
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public AudioSource audio_source;
	public static bool is_btn_press;
	public GameObject Loaing_window;
	public GameObject select_cars;
	public GameObject select_scene;
	public Menu(){

		btn = Status.select_car;
}
	IEnumerator Start()
	{
	
	
		// The static flag outlives scene loads, so it is cleared here whenever the menu opens
		// again.
		is_btn_press =false;
		yield return new WaitForSeconds(1.5f);

		Vector3 position = transform.position;
		position.z = 6;
		transform.position = position;
		
	}
	public virtual void play_btn_sound()
	{
		if(PlayerPrefs.GetInt("sound")==1){
			audio_source.Play();		
		}
		
		
	}
	
	void Update()
	{

		
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				// A touch that begins here only highlights the button and plays the sound; the
				// action waits for the touch to end over the button, so sliding off cancels it.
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
		 // Escape is the Android back key; only the select_car button handles it, so one instance
		 // quits rather than all of them, and not while a load is running.
		 if(btn ==Status.select_car && !is_btn_press && Input.GetKeyDown(KeyCode.Escape))
	 			 {

				 Application.Quit();	
				 }


	}
	public virtual void OnMouseEnter()
	{
		Debug.Log("Mainmenu");
		if(!IsMobile())
		{
			play_btn_sound();
			GetComponent<GUITexture>().texture =selectr_texture;
		}
		
	}
	public virtual void OnMouseExit()
	{
		if(!IsMobile())
		{
				GetComponent<GUITexture>().texture =normal_texture;
		}
		
	}
	public virtual void OnMouseUp()
	{
		if(!( is_btn_press) && !IsMobile())
		{
			 ActionUp();	
		}

	}
	 public virtual void ActionUp()
	 {
		 switch(btn)
		 {
		 	 case  Status.select_car:
		 			// Load cases set is_btn_press and show the loading window before calling the
		 			// load, so a second press can't start another one.
		 			is_btn_press =true;Loaing_window.active =true;
					 Application.LoadLevel("highyway");
			     break;
		     case Status.Rate:

			     Application.OpenURL("https://play.google.com/store/apps/details?id=com.valdanex.armytrafficracer");	
		          break;

		      case Status.More:

			     Application.OpenURL("https://play.google.com/store/apps/developer?id=Valdanex");	
		          break;


		     case  Status.Facebook:
	 		Application.OpenURL("https://play.google.com/store/apps/developer?id=Valdanex");	
		          break;

		     case  Status.Start:
		 			is_btn_press =true;
					Loaing_window.active =true;
		 			Application.LoadLevel("Level 9");
			     break;
		     case Status.Back_Mainmenu:
					is_btn_press =true;
					Loaing_window.active =true;

			       Application.LoadLevel("Mainmenu");	
		              break;
		     case Status.Back_selectlevel:
			     // Panel swaps load nothing, so is_btn_press stays clear.
			     select_cars.SetActive(true);
			     select_scene.SetActive(false);	
				 break;
		     case Status.Select_scene:
			     select_cars.SetActive(false);
                 select_scene.SetActive(true);	
			     break;
		    case Status.city_envirnment:
					is_btn_press =true;
					Loaing_window.active =true;
			       Application.LoadLevel("city demo");	
		          break;
		    case Status.highway_envirnment:
			        is_btn_press =true;
			        Loaing_window.active =true;
				    Application.LoadLevel("highyway");	
			        break;
			    case Status.Share:
        			// Find returns null if no object has that name, so the scene must hold one.
        			GameObject.Find("ad_sharedata").SendMessage("share_data");
			    break;
		     
		 }
		
	 }
	 public virtual bool IsMobile()
	 {
		 return Application.platform == RuntimePlatform.Android ;
	 }
	 public virtual IEnumerator reset()
	 {
		 yield return new WaitForSeconds(0.5f);
		 is_btn_press =false;
	 }
}
