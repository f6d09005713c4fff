/*
 * Shows the end-of-run results and sends the player on to replay, home, the shops or settings.
 * Start switches to menu music, requests a full-screen ad and clears the pause flag in
 * PlayerPrefs. If the run used a car, it also resets the per-car PlayerPrefs entries, and it then
 * sets the game state to GameOver. It reads coins and time from the shared DataHandlerScript
 * instance, derives the score, saves a new high score or best time, and sends the high score
 * through the external interface. Escape, Replay and Home leave through BeginExit, whose
 * completion calls OnExitComplete to restart in the mode given by GuiHandler.LoadType.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : GuiItemsManagerExtended
{
	public Text _CoinsText;
	public Text _TimerText;
	public Text BestTimer, HighScoreText,CurrentScoreText,TotalCoins;
	public int CurrentCoins, CurrentScore;
	public DataHandlerScript _dataHandler;
	public GameObject LoadingPage;
	public GameObject Screen;
	/// <summary>
	/// Screen is turned on in Awake so it is visible before Start runs; Replay and Home turn it off
	/// again while the loading page shows.
	/// </summary>
	void Awake()
	{
		Screen.SetActive (true);

	}	
	void Start()
	{		
        BG_MusicScript.instance.MenuBgMusic();
        LoadingPage.SetActive(false);		
        // PauseActive goes back to 0 so the next play screen does not show the paused power-up
        // countdown labels.
        PlayerPrefs.SetInt("PauseActive", 0);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"3");	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		_dataHandler = DataHandlerScript.instance;

		AssignFirstSelected(null);
		// GamePlayScreen sets CarUsed on each run. For every car whose Car key reads 0, the
		// matching Temporary key is set to 0, and the flag is cleared so this reset happens once
		// per run.
		if(GameScreenHandler.instance.CarUsed)
		{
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
			GameScreenHandler.instance.CarUsed = false;
		}
	
		GameScreenHandler.instance._gameStates = GameStates.GameOver;
		
		TotalCoins.text =_dataHandler.GetTotalCoins().ToString();
		CurrentCoins   =_dataHandler.GetCurrentCoins();
		_CoinsText.text ="Looted Gold  " + CurrentCoins;
		
		// GetHighScore must run before CheckHighSCore, because CheckHighSCore compares against the
		// CurrentScore field that GetHighScore sets.
		GetHighScore();
		CheckHighSCore();
		
		GetTimer(_dataHandler.GetCurrentTime());	
        CheckBestTime(_dataHandler.GetCurrentTime());
		// Sent after CheckHighSCore, so the submitted value already includes a high score set in
		// this run.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, "1_"+_dataHandler.GetHighScore()); 	
	}
	

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			// LoadType 0 is the value Home uses, and Replay uses 1; the restart in OnExitComplete
			// runs only after the exit animation finishes.
			GuiHandler.LoadType = 0;
			BeginExit(OnExitComplete);
			GameScreenHandler.instance._gameStates = GameStates.MainMenu;
		}		
	}

	void GetHighScore()
	{
		// Each second is worth 100 and each coin 50, so 75 seconds and 12 coins give 7500 + 600 =
		// 8100.
		CurrentScore =_dataHandler.GetCurrentTime()*100+_dataHandler.GetCurrentCoins()*50;
		PlayerPrefs.SetInt ("CurrentScore", CurrentScore);
		CurrentScoreText.text = "Score  " + CurrentScore;
	}
	void CheckHighSCore()
	{
		// Only a strictly greater score replaces the stored one. The label always shows the stored
		// value, which may be the score just saved.
		if (_dataHandler.GetHighScore () < CurrentScore)
			_dataHandler.SetHighScore (CurrentScore);
		HighScoreText.text = "Best Score  " + _dataHandler.GetHighScore().ToString();
	}
	void GetTimer(int Seconds)
	{			
		// The time is shown without zero padding and hours wrap at 24, so 3725 seconds shows as
		// 1:2:5.
		int hours 			= (Seconds / 3600) %24;
		int minutes 		= (Seconds / 60) % 60;
		int seconds 		= Seconds % 60;     
		string FinalTime 	= string.Format("{0}:{1}:{2}",hours,minutes,seconds);
		_TimerText.text 	= "Time  " + FinalTime;		
	}


    void CheckBestTime(int Seconds)
    {
		// A longer time counts as better here, and a missing BestTime key reads as 0, so the first
		// run with a positive time sets it. Both branches format the time the same way: one shows
		// the new time, the other the stored one.
		if (PlayerPrefs.GetInt ("BestTime") < Seconds) 
		{
			PlayerPrefs.SetInt ("BestTime", Seconds);
			int hours = (Seconds / 3600) % 24;
			int minutes = (Seconds / 60) % 60;
			int seconds = Seconds % 60;     
			string FinalTime = string.Format ("{0}:{1}:{2}", hours, minutes, seconds);
			BestTimer.text = "Best Time  " + FinalTime;
			
		} 
		else 
		{
			int BestSeconds = PlayerPrefs.GetInt ("BestTime");
			int hours = (BestSeconds / 3600) % 24;
			int minutes = (BestSeconds / 60) % 60;
			int seconds = BestSeconds % 60;     
			string FinalTime = string.Format ("{0}:{1}:{2}", hours, minutes, seconds);
			BestTimer.text = "Best Time  " + FinalTime;
		} 
			
			
		}
	public override void OnSelectedEvent(GUIItem pItem)
	{
		// Clicks are ignored while an entry or exit animation is running.
		if(mbAnimating)	return;				

				GameSoundsScript.instance.ButtonClick();
		
		switch(pItem.name)
		{
		    case "ImageButton":
				Debug.Log ("Image Button Clicked");


                break;
		    case "VideoButton":
            	Debug.Log ("Video Button Clicked");
			break;
			case "LotteryButton":
				Debug.Log ("Lottery Button Clicked");
			break;
			case "ReplayButton":
			    LoadingPage.SetActive(true);
                Screen.SetActive(false);
				GuiHandler.LoadType = 1;
				BeginExit(OnExitComplete);
				GameScreenHandler.instance._gameStates = GameStates.GamePlay;
			break;		

			case "HomeButton":
				LoadingPage.SetActive(true);
                Screen.SetActive(false);
				GuiHandler.LoadType = 0;
				BeginExit(OnExitComplete);
				GameScreenHandler.instance._gameStates = GameStates.MainMenu;
			break;

			case "Acheivement":
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement);
			break;

			case "HighScoreButton":
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Score);
			break;

			case "ShareBtn":
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.ShareScreen);
			break;



			case "LootButton":
				Debug.Log (" Loot Button Clicked");
			break;

			case "ShopButton":
				GameScreenHandler.instance._gameStates = GameStates.ShopCars;
				// All three shop buttons open the same ShopPageIOS screen and differ only in the
				// game state they set; _shopBack marks this screen as where the shop was opened
				// from.
				RemoveGUIItemManager("GameOverScreen","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.GameOverShop;
			break;
			case "PowerUpsBtn":
				GameScreenHandler.instance._gameStates = GameStates.ShopPowerUps;
				RemoveGUIItemManager("GameOverScreen","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.GameOverShop;
				break;
			case "CoinShop":
				GameScreenHandler.instance._gameStates = GameStates.ShopCoins;
				RemoveGUIItemManager("GameOverScreen","ShopPageIOS",_ScreenManager,0,true);
				GameScreenHandler.instance._shopBack = ShopPath.GameOverShop;
			break;
			case "SettingsButton":
				// The build type picks which of two settings panels replaces this screen; the game
				// state and the back path are set the same way for both.
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
				{
					RemoveGUIItemManager("GameOverScreen","SettingPanel",_ScreenManager,0,true);
					
				}
				else
				{
					RemoveGUIItemManager("GameOverScreen","SettingPanelNormal",_ScreenManager,0,true);
					
				}
				GameScreenHandler.instance._gameStates = GameStates.Settings;
				GameScreenHandler.instance._settingsBack = SettingsPath.Gameover;
			break;
		}
	}
	
	void OnExitComplete()
	{
		// Runs when BeginExit completes, so the restart follows the exit transition and uses the
		// LoadType set just before it.
		GuiHandler.instance.RestartGameEvent();
	}
}
