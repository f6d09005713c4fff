/*
 * Main menu. Start turns on background ads, sends analytics events, plays menu music, clears the
 * pause flag, hides banner ads and plays the entry animation. It fills the coin, best score and
 * best time labels from DataHandlerScript and PlayerPrefs and applies the saved audio settings.
 * Button presses lead to the loading screen, settings, leaderboard, achievements, shops or help.
 * Escape asks the external interface to quit the application.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenuScreen : GuiItemsManagerExtended 
{
	public GameObject _GoFirstSelectable;
	public Transform _TrMainMenuCar;
	public Text TotalCoins,BestTimer,BestScore;
	public string Timer;
	public Text TimerDisplay;
	public Button BonusLoot;

	DataHandlerScript _dataHandler;

	void Awake () 
	{
		// Started in Awake, before Start, and it waits for the end of the frame before turning on
		// the car's curve animation.
		StartCoroutine(StartCarAnimation());
	}
	void Start()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		FirstMainMenu ();
		MainMenuCall ();
        BG_MusicScript.instance.MenuBgMusic();			
        PlayerPrefs.SetInt("PauseActive", 0);
		_dataHandler = DataHandlerScript.instance;
		GuiHandler.instance._sMainMenuScript = this;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);

		BeginEntry(OnEntryComplete);
		
		TotalCoins.text = _dataHandler.GetTotalCoins ().ToString ();
		
		BestScore.text = "BEST SCORE  " + _dataHandler.GetHighScore ();
		// Best time is read directly from the BestTime key that GameOverScreen writes.
		CheckBestTime(PlayerPrefs.GetInt("BestTime"));
		
		CheckSoundStatus();
		CheckMusicStatus();	

	}
	
	void FirstMainMenu()
	{
		// A missing key reads as 0, so these first-run events are sent once and the flag is then
		// set to 1; the second event name ends with the IsMicOn value.
		if (PlayerPrefs.GetInt ("FirstMainMenu") == 0) 
		{

			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_FirstMainMenu_Success");
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_Alphonso_" + ExternalInterfaceHandler.Instance.IsMicOn);
			PlayerPrefs.SetInt ("FirstMainMenu",1);
		}	
	}
	void MainMenuCall()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_MainMenu_Success");
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{	
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit);
		}		
	}
	void CheckBestTime(int Seconds)
	{
		// Uses the same unpadded format as the game over screen, with hours wrapping at 24, so 59
		// seconds shows as 0:0:59.
		int hours = (Seconds / 3600) % 24;
		int minutes = (Seconds / 60) % 60;
		int seconds = Seconds % 60;     
		string FinalTime = string.Format ("{0}:{1}:{2}", hours, minutes, seconds);
		BestTimer.text = "BEST TIME  " + FinalTime;
	}

	
	/// <summary>
	/// Static, so the bonus time string can be stored and read under its PlayerPrefs key without a
	/// menu instance.
	/// </summary>
	public static void SetBonusTime(string n)
	{
		PlayerPrefs.SetString ("BonusTime", n);			
	}
	public static string GetBonusTime()
	{
		return PlayerPrefs.GetString ("BonusTime");			
	}

	void OnEntryComplete()
	{
	}
	
	IEnumerator StartCarAnimation()
	{
		yield return new WaitForEndOfFrame();
		_TrMainMenuCar.GetComponent<AnimationWithCurves>().enabled =true;
	}

	public override void OnSelectedEvent(GUIItem pItem)
	{
		if(mbAnimating)	return;		
	
		GameSoundsScript.instance.ButtonClick();

		switch(pItem.name)
		{
			case "PlayButton":				
				// Play does not change the game state here; it only asks GuiHandler to show the
				// loading screen.
				GuiHandler.instance.ShowLoadingScreen();				
			break;
			
			case "SettingsButton":
				// The build type picks between two settings panels; the Settings state and the
				// Mainmenu back path are set in both cases.
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
				{
					RemoveGUIItemManager("MainMenu","SettingPanel",_ScreenManager,0,true);

				}
				else
				{
					RemoveGUIItemManager("MainMenu","SettingPanelNormal",_ScreenManager,0,true);

				}
				GameScreenHandler.instance._gameStates = GameStates.Settings;
				GameScreenHandler.instance._settingsBack = SettingsPath.Mainmenu;
			break;
			
			case "LeaderBoardButton":
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Score);
			break;

			case "Acheivement":
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Achievement);
			break;
			
			// The three shop buttons open the same ShopPageIOS screen and differ only in the game
			// state they set before it opens.
			case "ShopButton":
				GameScreenHandler.instance._gameStates = GameStates.ShopCars;
				RemoveGUIItemManager("MainMenu","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.MainMenu;
			break;

			case "PowerUpsBtn":
				GameScreenHandler.instance._gameStates = GameStates.ShopPowerUps;
				RemoveGUIItemManager("MainMenu","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.MainMenu;
				break;

			case "CoinShop":
				GameScreenHandler.instance._gameStates = GameStates.ShopCoins;
				RemoveGUIItemManager("MainMenu","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.MainMenu;
			break;
			case "HelpButton":				
				RemoveGUIItemManager("MainMenu","Help",_ScreenManager,0,true);
				GameScreenHandler.instance._gameStates = GameStates.Help;				
			break;
			case "LootTimeButton":
			break;
		}
	}
	void CheckSoundStatus()
	{		
		// Same mapping as the loading screen: 0 is full volume, 1 is muted, and any other value
		// leaves the volume unchanged.
		if (PlayerPrefs.GetInt ("GameSound") == 0) 
		{
			GameObject.Find ("Sound/GameSounds").GetComponent<AudioSource> ().volume = 1f;		
			
		}
		else if (PlayerPrefs.GetInt ("GameSound") == 1) 
		{
			GameObject.Find ("Sound/GameSounds").GetComponent<AudioSource> ().volume = 0f;
			
		}	
		
	}	
	void CheckMusicStatus()
	{
		
		if (PlayerPrefs.GetInt ("GameMusic") == 0) 
		{
			GameObject.Find ("Sound/BGMusic").GetComponent<AudioSource> ().volume = 1f;
			
		}
		else if (PlayerPrefs.GetInt ("GameMusic") == 1) 
		{
			GameObject.Find ("Sound/BGMusic").GetComponent<AudioSource> ().volume = 0f;
			
		}
	}

	
} // core class
