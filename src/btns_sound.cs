/*
 * Toggles the shared "sound" preference that the other buttons check before playing their click,
 * showing btns_texture[0] while it is on and [1] while it is off. Start sets the preference to 1
 * on first run. Mouse clicks toggle it only off Android, and touches that end over the button
 * toggle it on any device.
 */
using UnityEngine;
using System.Collections;


public class btns_sound : MonoBehaviour {

	public Texture2D[] btns_texture;
	public GUITexture btns_gui;
	public AudioSource audio_source;
	public btns_sound(){
		
	}	
	
	public virtual void OnMouseUp()
	{
		// Without braces this check governs the whole if/else, so on Android a click does nothing.
		if(!IsMobile())
		if(PlayerPrefs.GetInt("sound")==1)
		{
			PlayerPrefs.SetInt("sound",0);
			btns_gui.GetComponent<GUITexture>().texture =btns_texture[1];

		}
		else
		{
			PlayerPrefs.SetInt("sound",1);
			btns_gui.GetComponent<GUITexture>().texture =btns_texture[0];
			audio_source.Play();
		}
		
	}
	public virtual IEnumerator Start () {
		if(!PlayerPrefs.HasKey("sound"))
				PlayerPrefs.SetInt("sound",1);
		if(PlayerPrefs.GetInt("sound")==1)
					btns_gui.GetComponent<GUITexture>().texture =btns_texture[0];
			else
					btns_gui.GetComponent<GUITexture>().texture =btns_texture[1];
			
			yield return new WaitForSeconds(1.5f);
			Vector3 position = transform.position;
			position.z = 6;
			transform.position = position;
			
			
	}

	public virtual void Update () {
	
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if(t.phase ==TouchPhase.Began)
				{if(GetComponent<GUITexture>().HitTest(t.position) &&
						PlayerPrefs.GetInt("sound")==0)
		 			 	audio_source.Play();
				}
				if(t.phase ==TouchPhase.Ended)
				{
					if(GetComponent<GUITexture>().HitTest(t.position))
						if(PlayerPrefs.GetInt("sound")==1)
						{
							PlayerPrefs.SetInt("sound",0);
							btns_gui.GetComponent<GUITexture>().texture =btns_texture[1];
						}
						else
						{
							PlayerPrefs.SetInt("sound",1);
							btns_gui.GetComponent<GUITexture>().texture =btns_texture[0];
					
						}
		 				
				}
				
			}
		}


	}
	public virtual bool IsMobile()
	 {
		 return Application.platform == RuntimePlatform.Android ;
	 }
}
