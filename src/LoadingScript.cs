/*
 * Loading screen that registers itself with GuiHandler, plays its entry animation and then starts
 * the car animation. It also applies the saved sound and music settings to the audio sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LoadingScript : GuiItemsManagerExtended {

	public Transform _TrLoadingCar;
	void Start () 
	{
		
		GuiHandler.instance._sLoadingScript = this;		
		BeginEntry(OnEntryComplete);
		CheckSoundStatus();
		CheckMusicStatus();
	}

	void OnEntryComplete()
	{
		StartCoroutine(StartCarAnimation());
	}

	IEnumerator StartCarAnimation()
	{
		
		yield return new WaitForEndOfFrame();
		_TrLoadingCar.GetComponent<AnimationWithCurves>().enabled =true;
	}
	void CheckSoundStatus()
	{		
		// A GameSound value of 0 plays at full volume and 1 mutes; any other value leaves the
		// volume as it was, and the music check works the same way.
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
