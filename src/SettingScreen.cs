/*
 * Runs the settings panel. Start marks background full ads as active, enters the panel, refreshes
 * the sound and music toggles and begins polling the external handler's mic state. The back button
 * and the Escape key both remove the panel and return to the main menu or the game over screen,
 * chosen by GameScreenHandler._settingsBack, with the panel name picked by build type. Button
 * presses arrive at OnSelectedEvent and are switched on the item's name. Sound and music choices
 * persist in the PlayerPrefs keys GameSound and GameMusic.
 */
using UnityEngine;

public class SettingScreen : GuiItemsManagerExtended
{
	public GameObject SoundOn, SoundOff, MusicOn, MusicOff;

	public GameObject _OptOutOn, _OptOutoff;
	// Use this for initialization
	void Start () {
		
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry (null);
		
		// Runs at once and then every half second, so the opt-out toggle follows the external mic
		// state even when it changes outside this screen.
		InvokeRepeating ("SetMicButtonStatus", 0.0f, 0.5f);
		
		CheckSoundStatus ();
		
		CheckMusicStatus ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Duplicates the BackButton case; the two branches must stay in step when panel names or
		// states change.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			
			if( GameScreenHandler.instance._settingsBack==SettingsPath.Mainmenu ){
				
				if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso )
					RemoveGUIItemManager( "SettingPanel", "MainMenu", _ScreenManager );
				else
					RemoveGUIItemManager( "SettingPanelNormal", "MainMenu", _ScreenManager );
				
				GameScreenHandler.instance._gameStates=GameStates.MainMenu;
			}
			else if( GameScreenHandler.instance._settingsBack==SettingsPath.Gameover ){
				
				if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso )
					RemoveGUIItemManager( "SettingPanel", "GameOverScreen", _ScreenManager );
				else
					RemoveGUIItemManager( "SettingPanelNormal", "GameOverScreen", _ScreenManager );
				
				GameScreenHandler.instance._gameStates=GameStates.GameOver;
			}
			
		}
		
		
		
	}
	
	/// <summary>
	/// Selections are ignored while mbAnimating is set. Every other selection plays the click
	/// sound, including names that match no case.
	/// </summary>
	public override void OnSelectedEvent (GUIItem pItem)
	{
		
		if( mbAnimating ) return;
		
		GameSoundsScript.instance.ButtonClick();
		
		
		switch( pItem.name ){
			

		case "BackButton":

			if( GameScreenHandler.instance._settingsBack==SettingsPath.Mainmenu ){
				
				if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso )
					RemoveGUIItemManager( "SettingPanel", "MainMenu", _ScreenManager );
				else
					RemoveGUIItemManager( "SettingPanelNormal", "MainMenu", _ScreenManager );
				
				GameScreenHandler.instance._gameStates=GameStates.MainMenu;
			}
			else if( GameScreenHandler.instance._settingsBack==SettingsPath.Gameover ){
				
				if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso )
					RemoveGUIItemManager( "SettingPanel", "GameOverScreen", _ScreenManager );
				else
					RemoveGUIItemManager( "SettingPanelNormal", "GameOverScreen", _ScreenManager );
				
				GameScreenHandler.instance._gameStates=GameStates.GameOver;
			}
			break;

		case "SoundOn":

			PlayerPrefs.SetInt("GameSound", 1);
			CheckSoundStatus();
			break;

		case "SoundOff":

			PlayerPrefs.SetInt("GameSound", 0);
			CheckSoundStatus();
			break;

		case "MusicOn":

			PlayerPrefs.SetInt("GameMusic", 1);
			CheckMusicStatus();
			break;

		case "MusicOff":

			PlayerPrefs.SetInt("GameMusic", 0);
			CheckMusicStatus();
			break;
			
		case "OptOutOn":
			
			// The request payload is the string 1 or 0. MicCallback ignores the result and
			// re-reads IsMicOn instead.
			ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.MicStatus , "1" , new ExternalInterfaceHandler.ReceivedCallBack( MicCallback ));
			break;
			
		case "OptOutOff":
			
			ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.MicStatus , "0" , new ExternalInterfaceHandler.ReceivedCallBack( MicCallback ));
			break;
			
		case "PrivacyPolicy":
			Application.OpenURL( "http://studio.example/privacy-policy/" );
			break;

		}
		
	}
	
	/// <summary>
	/// Swaps which toggle object is active and sets the volume of the AudioSource found at the
	/// Sound/GameSounds path. Stored values other than 0 and 1 change nothing, and a missing key
	/// reads as 0.
	/// </summary>
	void CheckSoundStatus(){
		
		if (PlayerPrefs.GetInt("GameSound") == 0){		

			SoundOff.SetActive(false);
			SoundOn.SetActive(true);		
			GameObject.Find ("Sound/GameSounds").GetComponent <AudioSource>().volume = 1;
		}
		else if (PlayerPrefs.GetInt("GameSound") == 1){
			
			SoundOff.SetActive(true);
			SoundOn.SetActive(false);	
			GameObject.Find ("Sound/GameSounds").GetComponent <AudioSource>().volume = 0;

		}
	}

	/// <summary>
	/// Same scheme as CheckSoundStatus, applied to the Sound/BGMusic source and the GameMusic key.
	/// </summary>
	void CheckMusicStatus(){
		
		if (PlayerPrefs.GetInt("GameMusic") == 0){
			
			MusicOff.SetActive(false);
			MusicOn.SetActive(true);		
			GameObject.Find ("Sound/BGMusic").GetComponent <AudioSource>().volume = 1;
		}
		else if (PlayerPrefs.GetInt("GameMusic") == 1){
			
			MusicOff.SetActive(true);
			MusicOn.SetActive(false);	
			GameObject.Find ("Sound/BGMusic").GetComponent <AudioSource>().volume = 0;
			
		}
	}
	
	#region Mic Control
	
	void MicCallback( eEXTERNAL_REQ_TYPE requestType , string requestedID , string result ){
		
		SetMicButtonStatus();
	}
	
	/// <summary>
	/// When IsMicOn is true, _OptOutoff is shown and _OptOutOn hidden; otherwise the reverse.
	/// </summary>
	void SetMicButtonStatus(){
		
		bool isMicOn = ExternalInterfaceHandler.Instance.IsMicOn;
		
		Debug.Log( "On..." );
		if( isMicOn ){
			
			_OptOutoff.gameObject.SetActive( true );
			_OptOutOn.gameObject.SetActive( false );
		}else{
			
			_OptOutoff.gameObject.SetActive( false );
			_OptOutOn.gameObject.SetActive( true );
		}
	}
	
	#endregion
}
