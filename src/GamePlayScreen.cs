/*
 * Runs the in-run HUD. Start turns off background ads, logs an analytics session event, switches
 * to game music and hands its text fields to the data and power-up handlers. It also marks the run
 * as using a car, so the game over screen later resets the car keys. Each frame, Escape opens the
 * pause screen, and a panel is shown or hidden for each power-up. While the PlayerPrefs flag
 * PauseActive is 1, Update also shows each active power-up's remaining time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScreen : GuiItemsManagerExtended
{
	public Text _CoinsText;
	public Text _TimerText;
	public Text _GodModeText;
	public Text _SpeedUpText;
	public Text _SpeedDownText;
	public Text _AiCarFreezText;
	public Text _AiCarDestroyText;
	public Text _CollectableText;
	public GameObject GodPanel;
	public GameObject SpeedUpPanel;
	public GameObject SpeedDownPanel;
	public GameObject FreezePanel;
	public GameObject FogEffect;
	public GameObject Camera;
	public Text GodTextD;
	public Text SpeedUpTextD;
	public Text SpeedDwnTextD;
	public Text FreezeTextD;

	void Start()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
		GamePlayCall();
		BG_MusicScript.instance.GameBgMusic();		
		
		TextInitialization();
		BeginEntry();		
		AssignFirstSelected(null);			
		GameScreenHandler.instance._gameStates = GameStates.GamePlay;
		GameScreenHandler.instance.CarUsed = true;
			
	}

	void GamePlayCall()
	{
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GamePlay_Success");
	}
	
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{			
			// Escape and the PauseButton do the same thing: swap in the pause screen, pause the
			// game, set PauseActive to 1 and set the Pause state.
			RemoveGUIItemManager("GamePlayScreen","GamePauseScreen",_ScreenManager,0,true);
			GuiHandler.instance.PauseGameEvent();
			PlayerPrefs.SetInt("PauseActive",1);
			GameScreenHandler.instance._gameStates = GameStates.Pause;			
		}

		if (PlayerPowerUpHandler.instance.GodPowerActive) 
		{
			GodPanel.SetActive (true);
			// The countdown value comes from a PlayerPrefs key, not from the handler field that is
			// logged, and is written into the Text on the label's first child.
			if (PlayerPrefs.GetInt ("PauseActive") == 1)
			{ 
				GodTextD.gameObject.SetActive (true);
				Debug.Log ("God Mode Time" + PlayerPowerUpHandler.instance._iTimeForGodMode);
				GodTextD.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("TimerGodMode").ToString ();
			}
			
		} else 
		{
			// When a power-up ends, both its panel and its countdown label are hidden, so a label
			// left showing from a pause goes away.
			GodPanel.SetActive (false);
			GodTextD.gameObject.SetActive (false);
		}
		
		if (PlayerPowerUpHandler.instance.SpeedUpPwrActive) 
		{
			SpeedUpPanel.SetActive (true);
			if (PlayerPrefs.GetInt ("PauseActive") == 1) 
			{ 
				SpeedUpTextD.gameObject.SetActive (true);
				SpeedUpTextD.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("TimerSpeedUp").ToString ();
			}
		}
		else 
		{
			SpeedUpPanel.SetActive (false);
			SpeedUpTextD.gameObject.SetActive (false);
		}
		
		if (PlayerPowerUpHandler.instance.SpeedDwnPwrActive ) 
		{
			SpeedDownPanel.SetActive (true);
			if (PlayerPrefs.GetInt ("PauseActive") == 1) 
			{ 
				SpeedDwnTextD.gameObject.SetActive (true);
				SpeedDwnTextD.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("TimerSpeedDown").ToString ();
			}
		} 
		else 
		{
			SpeedDownPanel.SetActive (false);
			SpeedDwnTextD.gameObject.SetActive (false);
		}
		
		if (PlayerPowerUpHandler.instance.FreezePwrActive) 
		{
			FreezePanel.SetActive (true);
			// The freeze power-up also turns the fog effect on and off along with its panel.
			FogEffect.SetActive(true);
			if (PlayerPrefs.GetInt ("PauseActive") == 1) 
			{ 
				FreezeTextD.gameObject.SetActive (true);
				FreezeTextD.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("TimerFreeze").ToString ();
			}
			
		}
		else 
		{
			FogEffect.SetActive(false);
			FreezePanel.SetActive (false);
			FreezeTextD.gameObject.SetActive (false);
		}
	}
	public override void OnSelectedEvent(GUIItem pItem)
	{
		if(mbAnimating)	return;
		
		GameSoundsScript.instance.ButtonClick();
		
		switch(pItem.name)
		{   
	     	case "PauseButton":
				RemoveGUIItemManager("GamePlayScreen","GamePauseScreen",_ScreenManager,0,true);
				GuiHandler.instance.PauseGameEvent();
				PlayerPrefs.SetInt("PauseActive",1);
				GameScreenHandler.instance._gameStates = GameStates.Pause;
				break;
		}
	}

	
	void TextInitialization()
	{
		// Registers the HUD labels with the coin/timer data handler and the player's power-up
		// handler; the destroy counter is registered together with the collectable label.
		GuiHandler.instance._ScrGameDataHandler.AddCoinsText(_CoinsText);
		GuiHandler.instance._ScrGameDataHandler.AddGameTimerText(_TimerText);
		PlayerCarController.instance._PlayerPowerUpHandler.AddGodModeText(_GodModeText);
		PlayerCarController.instance._PlayerPowerUpHandler.AddAiCarFreezText(_AiCarFreezText);
		PlayerCarController.instance._PlayerPowerUpHandler.AddAiCarDestroyText(_AiCarDestroyText,_CollectableText);
		PlayerCarController.instance._PlayerPowerUpHandler.AddSpeedDownText(_SpeedDownText);
		PlayerCarController.instance._PlayerPowerUpHandler.AddSpeedUpText(_SpeedUpText);
	}
	
}
