/*
 * Limits full-screen ads so that one is allowed only after enough real time has passed since the
 * last one. Every other request type is always allowed.
 */
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    float mfPrevAdsShownTime = 0f;
    public float _fAdsDisplayInterval;

    public bool IsAdsDisplayAllowed(eEXTERNAL_REQ_TYPE eExtRequestType)
    {
        if (eExtRequestType == eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads)
        {
            if ((Time.realtimeSinceStartup - mfPrevAdsShownTime) >= _fAdsDisplayInterval)
            {
                // After the first allowed ad, the gap becomes 30 seconds whatever the inspector
                // value was. A starting value of 0 lets the first request through at once.
                _fAdsDisplayInterval = 30f;
                mfPrevAdsShownTime = Time.realtimeSinceStartup;
                return true;
            }
            return false;
        }
        else //rewarded ads are always shown
        {
            return true;
        }
    }
}
