using UnityEngine;

public enum eEXTERNAL_REQ_TYPE{
	InitExternalSDK,
	Initialize,
	GoogleAnalyticsEvent,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	Show_Video_Ads,
	InAppConsumable,
	InAppNonConsumable,
	MicStatus,
	Show_Score,
	Send_Score,
	Show_Achievement,
	Send_Achievement,
	ShareScreen,
	ApplicationQuit
}

public enum eEXTERNAL_BackGround_FullAds{
	Activate,
	Deactivate
}

public enum eEXTERNAL_Build_Type{
	Free,
	FreeWithAlphonso
}

/// <summary>
/// Hands the game's requests to the native side (ads, billing, analytics, leaderboards) and calls
/// back with its answer. It lives from the loading scene on, across the scene load.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result);

	public eEXTERNAL_Build_Type BuildType;

	AdsHandler sAdsHandler;
	eEXTERNAL_BackGround_FullAds mExternalBackGroundAds;

	void Awake()
	{
		Instance = this;
		sAdsHandler = GetComponent<AdsHandler>();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Whether the native side shows a full-screen ad when the app comes back from the background.
	/// </summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
	{
		get { return mExternalBackGroundAds; }
		set
		{
			mExternalBackGroundAds = value;
			NativeBridge.Request("BackGroundFullAds", value.ToString());
		}
	}

	/// <summary>
	/// Whether the ad SDK may use the microphone, as the MicStatus requests set it.
	/// </summary>
	public bool IsMicOn { get { return NativeBridge.MicOn; } }

	/// <summary>
	/// A full-screen ad goes out only when AdsHandler's pacing allows it.
	/// </summary>
	public void SendRequest(eEXTERNAL_REQ_TYPE pRequestType, string pRequestedID = "", ReceivedCallBack pCallBack = null)
	{
		if (!sAdsHandler.IsAdsDisplayAllowed(pRequestType))
		{
			return;
		}
		string vResult = NativeBridge.Request(pRequestType.ToString(), pRequestedID);
		if (pCallBack != null)
		{
			pCallBack(pRequestType, pRequestedID, vResult);
		}
	}
}
