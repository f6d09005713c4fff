/*
 * Runs at startup. It sets up the external SDK, switches off background full-screen ads, hides the
 * banner and resets temporary car flags. Three seconds later GamePlay sends the Initialize request
 * and the launch analytics events, then loads the scene at build index 1.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    void Start()
    {
        // Init External SDK
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        CheckPlayerPref();
        Invoke("GamePlay", 3);
    }
  
    void CheckPlayerPref()
    {
        // GetInt returns 0 for a missing key, so a car key that was never stored counts as 0 here
        // and its Temporary key is cleared.
        if(PlayerPrefs.GetInt("Car1") == 0)
        {
            PlayerPrefs.SetInt("Car1Temporary",0);
        }
        if(PlayerPrefs.GetInt("Car2") == 0)
        {
            PlayerPrefs.SetInt("Car2Temporary",0);
        }
        if(PlayerPrefs.GetInt("Car3") == 0)
        {
            PlayerPrefs.SetInt("Car3Temporary",0);
        }
        if(PlayerPrefs.GetInt("Car4") == 0)
        {
            PlayerPrefs.SetInt("Car4Temporary",0);
        }
    }
    void GamePlay()
    {           
        // Init 
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
        // AnalyticsEvent
        FirstGameLaunch();
        GameLaunch();
        Application.LoadLevel(1);
    }

    void FirstGameLaunch()
    {
        // Send EVENT for GoogleAnalytics
        if (PlayerPrefs.GetInt("FirstGameLaunch") == 0)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_FirstGameLaunch_Success", null);
            PlayerPrefs.SetInt("FirstGameLaunch", 1);
        }
    }

    void GameLaunch()
    {
        // Send SessionEvent for GoogleAnalytics
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GameLaunch_Success", null);
    }
}
