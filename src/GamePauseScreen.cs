/*
 * Pause menu that switches to menu music, requests a full-screen ad, registers itself with
 * GuiHandler and plays its entry animation. Escape and Resume call GuiHandler's resume event and
 * set the game state back to GamePlay. Restart and Home clear the PauseActive flag, set
 * GuiHandler.LoadType to 1 or 0 and restart through GuiHandler. They also reset each Temporary car
 * key whose Car key reads 0, the same reset the game over screen does.
 */
using UnityEngine;

public class GamePauseScreen : GuiItemsManagerExtended {

	void Start()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
		BG_MusicScript.instance.MenuBgMusic ();
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		GuiHandler.instance._sGamePauseScript = this;
		BeginEntry();		
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{			
			GuiHandler.instance.ResumeGameEvent();
			GameScreenHandler.instance._gameStates = GameStates.GamePlay;			
		}		
	}

	public override void OnSelectedEvent(GUIItem pItem)
	{
		if(mbAnimating)	return;	
		
		GameSoundsScript.instance.ButtonClick();
		
		switch(pItem.name)
		{
			case "Resume":
				
				GuiHandler.instance.ResumeGameEvent();
				GameScreenHandler.instance._gameStates = GameStates.GamePlay;
				break;
				
			case "Restart":
				GuiHandler.LoadType = 1;
				// PauseActive is cleared before the restart so the next play screen does not show
				// the paused countdown labels.
				PlayerPrefs.SetInt("PauseActive", 0);
				GuiHandler.instance.RestartGameEvent();
				GameScreenHandler.instance._gameStates = GameStates.GamePlay;	
				if(PlayerPrefs.GetInt("Car1")==0)
				{
					PlayerPrefs.SetInt("Car1Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car2")==0)
				{
					PlayerPrefs.SetInt("Car2Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car3")==0)
				{
					PlayerPrefs.SetInt("Car3Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car4")==0)
				{
					PlayerPrefs.SetInt("Car4Temporary",0);
				}
				break;
			case "Home":
				GuiHandler.LoadType = 0;
				PlayerPrefs.SetInt("PauseActive", 0);
				GuiHandler.instance.RestartGameEvent();
				GameScreenHandler.instance._gameStates = GameStates.MainMenu;	
				if(PlayerPrefs.GetInt("Car1")==0)
				{
					PlayerPrefs.SetInt("Car1Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car2")==0)
				{
					PlayerPrefs.SetInt("Car2Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car3")==0)
				{
					PlayerPrefs.SetInt("Car3Temporary",0);
				}
				if(PlayerPrefs.GetInt("Car4")==0)
				{
					PlayerPrefs.SetInt("Car4Temporary",0);
				}
				break;
		}
	}
}
