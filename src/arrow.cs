/*
 * Pages the level picker: each page fills the levelno_gui slots with level numbers, star textures
 * from saved "LevelStars" values and lock overlays, and the Next and Back arrows move the static
 * portion_no between pages 0 and 4. The page index is static, so it survives scene loads and
 * levelno can read it. ActionUp pages only while animation_Status is idle, and Update advances
 * that state, refilling the slots between an out clip and an in clip. The unlock count comes from
 * the "Total_unlock_levels" preference.
 */
using UnityEngine;

public class arrow : MonoBehaviour {
public Texture2D normal_texture;
public Texture2D selectr_texture;
public AudioSource audio_source;
public int levelno;
	public Arrow btn;
	public GUITexture Portion_gui;
	public Texture2D[] portion_Texture;
	public GUITexture[] star_gui;
	public Texture2D[] star_Texture;
	public GUIText[] levelno_gui;
	/// <summary>
	/// Current page, 0 to 4; portion_Texture needs an entry for each of the five.
	/// </summary>
	public static int portion_no;
	public GameObject[] lock_;
	public static int total_level_unlock =10;
	public GameObject _level_window;
	public Animation_status animation_Status;
	public arrow(){
		levelno =1;
		btn = Arrow.Next;
		animation_Status = Animation_status.idle;
	}	
	
	public virtual void Start () {
	
	if(!PlayerPrefs.HasKey("Total_unlock_levels"))
	   {
		// A first run unlocks only level 1.
		PlayerPrefs.SetInt("Total_unlock_levels",1);
		}
		total_level_unlock = PlayerPrefs.GetInt("Total_unlock_levels");
		Portion_gui.texture = portion_Texture[portion_no];
		for(int i=0; i< levelno_gui.Length; i++)
		{
			// Slot i on page p shows level 1+i+p*n, where n is the slot count: with 16 slots, slot
			// 0 on page 2 is level 33.
			levelno_gui[i].text =string.Empty+(1+i+ portion_no *levelno_gui.Length);
			// An unsaved star value reads as 0, and any saved value must index into star_Texture;
			// star_gui and lock_ need at least as many entries as levelno_gui.
			star_gui[i].texture = star_Texture[PlayerPrefs.GetInt("LevelStars"+ (1+i+ portion_no *levelno_gui.Length))];
			// Compares the zero-based index, so a slot is locked when its level number exceeds the
			// unlock count: with a count of 10, level 10 is open and level 11 locked.
			if((portion_no *levelno_gui.Length+i) >=  total_level_unlock)
			{
				lock_[i].active = true;
				levelno_gui[i].gameObject.active = false;
			}
			else
			{
				lock_[i].active = false;
				levelno_gui[i].gameObject.active = true;
			}
		}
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
		switch(animation_Status)
		{
		 	case Animation_status.idle:
		 	     break;
			 case Animation_status.l_animation_in:
		 			// Each in state returns to idle once its clip stops playing.
		 			if(!_level_window.GetComponent<Animation>().IsPlaying("selection_l_in"))
		 					animation_Status = Animation_status.idle;
		 			break;
		 	case Animation_status.l_animation_out:
		 			// Out states wait for their clip to end, then refill the slots and start the
		 			// matching in clip.
		 			if(!_level_window.GetComponent<Animation>().IsPlaying("selection_l_out"))
		 			{
					for(int i=0; i< levelno_gui.Length; i++)
					{
						levelno_gui[i].text =string.Empty+(1+i+ portion_no *levelno_gui.Length);
						star_gui[i].texture = star_Texture[PlayerPrefs.GetInt("LevelStars"+(1+i+ portion_no *levelno_gui.Length))];
						if((portion_no *levelno_gui.Length+i) >=  total_level_unlock)
						{
							lock_[i].active = true;
							levelno_gui[i].gameObject.active = false;
							// Locked slots also have their number text cleared here, which Start
							// does not do.
							levelno_gui[i].text = string.Empty;
						}
						else
						{
							lock_[i].active = false;
							levelno_gui[i].gameObject.active = true;
						}
					}
		 				_level_window.GetComponent<Animation>().Play("selection_l_in");
		 				animation_Status = Animation_status.l_animation_in;
		 			}
		 				break;
		 	case Animation_status.r_animation_in:
		 		if(!_level_window.GetComponent<Animation>().IsPlaying("selection_r_in"))
		 					animation_Status = Animation_status.idle;
		 				break;
		 	case Animation_status.r_animation_out:
				if(!_level_window.GetComponent<Animation>().IsPlaying("selection_r_out"))
					{
				for(int i=0; i< levelno_gui.Length; i++)
				{
					levelno_gui[i].text =string.Empty+(1+i+ portion_no *levelno_gui.Length);
					star_gui[i].texture = star_Texture[PlayerPrefs.GetInt("LevelStars"+(1+i+ portion_no *levelno_gui.Length))];
					if((portion_no *levelno_gui.Length+i) >=  total_level_unlock)
					{
						lock_[i].active = true;
						levelno_gui[i].gameObject.active = false;
						levelno_gui[i].text = string.Empty;
					}
					else
					{
						lock_[i].active = false;
						levelno_gui[i].gameObject.active = true;
					}
					
				}
		 				_level_window.GetComponent<Animation>().Play("selection_r_in");
		 				animation_Status = Animation_status.r_animation_in;
		 			}
		 						 break;
		}

		// Only the Next arrow reacts to the Android back key, so the main menu loads once.
		if(btn == Arrow.Next && IsMobile() && Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("mainmenu");	
		}


	}
	public virtual void OnMouseEnter()
	{
		
		if(!IsMobile())
		{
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
		if(!IsMobile())
		{
			ActionUp();	
		}
		
	}
	public virtual void ActionUp()
	{
		switch(btn)
		{
		  case Arrow.Next:
			  
		 // Paging is refused mid-animation and at the last page. The same slot refill appears in
		 // Start, Update and both ActionUp cases, so a layout change must be made in all of them.
		 if(animation_Status ==Animation_status.idle && portion_no !=4)
		 {
				if(portion_no < 4)
				portion_no+= 1;
				Portion_gui.texture = portion_Texture[portion_no];


				for(int i=0; i< levelno_gui.Length; i++)
				{
					levelno_gui[i].text =string.Empty+(1+i+ portion_no *levelno_gui.Length);
					star_gui[i].texture = star_Texture[PlayerPrefs.GetInt("LevelStars"+(1+i+ portion_no *levelno_gui.Length))];
					if((portion_no *levelno_gui.Length+i) >=  total_level_unlock)            
					{
						lock_[i].active = true;
						levelno_gui[i].gameObject.active = false;
						levelno_gui[i].text = string.Empty;
					}
					else
					{
						lock_[i].active = false;
						levelno_gui[i].gameObject.active = true;
					}
					
				}
		 }
				break;
			case Arrow.Back:
					 // Back likewise stops at page 0.
					 if(animation_Status ==Animation_status.idle && portion_no !=0)
		 {
						if(portion_no > 0)
						portion_no-=1;   
						
						Portion_gui.texture = portion_Texture[portion_no];
						for(int i=0; i< levelno_gui.Length; i++)
						{
							levelno_gui[i].text =string.Empty+(1+i+ portion_no *levelno_gui.Length);
							star_gui[i].texture = star_Texture[PlayerPrefs.GetInt("LevelStars"+(1+i+ portion_no *levelno_gui.Length))];
			
					
							if((portion_no *levelno_gui.Length+i) >=  total_level_unlock)
							{
								lock_[i].active = true;
								levelno_gui[i].gameObject.active = false;
								levelno_gui[i].text = string.Empty;
							}
							else
							{
								lock_[i].active = false;
								levelno_gui[i].gameObject.active = true;
							}
					
						}
		 }
						break;
				
	      }	
		
	}
	 public virtual void getunlocklevels()
	{
		
	}
	 public virtual bool IsMobile()
	 {
		 return Application.platform == RuntimePlatform.Android ;
	 }
}
