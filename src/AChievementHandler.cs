/*
 * Each frame, reads game counters from the shared DataHandlerScript instance and from PlayerPrefs.
 * When a condition first holds, it sends a Send_Achievement request through
 * ExternalInterfaceHandler, with the achievement number as a string. A per-achievement flag then
 * stops that request from repeating. The flags live only in this component, so a new instance
 * starts with all of them false.
 */
using UnityEngine;

/// <summary>
/// Class for all Achievements s
/// </summary>
public class AChievementHandler : MonoBehaviour
{
    #region Private Variables

    /// <summary>
    /// Ach1 to Ach15 start false and are set true right after their request is sent; nothing resets
    /// or saves them.
    /// </summary>
    bool Ach1;

    bool Ach2;

    bool Ach3;

    bool Ach4;

    bool Ach5;

    bool Ach6;

    bool Ach7;

    bool Ach8;

    bool Ach9;

    bool Ach10;

    bool Ach11;

    bool Ach12;

    bool Ach13;

    bool Ach14;

    bool Ach15;

    /// <summary>
    /// Fetched once in Start; Update dereferences it every frame to read coins and time.
    /// </summary>
    DataHandlerScript _dataHandler;
    #endregion

    private void Start()
    {
        _dataHandler = DataHandlerScript.instance;
    }

    void Update()
    {

		#region Achievement 1

		// Uses an exact match, so this fires only on a frame where total coins equal 10. A jump
		// from 9 straight to 11 never triggers it.
		if (_dataHandler.GetTotalCoins() == 10 && Ach1 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "1", null);
			Ach1 = true;

		}

		#endregion Achievement 1

		#region Achievement 2

		// PlayerPrefs.GetInt returns 0 for a missing key, so this and the other PlayerPrefs checks
		// stay false until the key is written.
		if (PlayerPrefs.GetInt ("CollectGodPower") == 2 && Ach2 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "2", null);
			Ach2 = true;

		}

		#endregion Achievement 2

		#region Achievement 3

		if (PlayerPrefs.GetInt ("CollectCoinPower") == 2 && Ach3 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "3", null);
			Ach3 = true;

		}

		#endregion Achievement 3

		#region Achievement 4

		if (PlayerPrefs.GetInt ("Car2") == 1 && Ach4 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "4", null);
			Ach4 = true;

		}

		#endregion Achievement 4

		#region Achievement 5

		if (PlayerPrefs.GetInt ("CollectFreezePower") == 2 && Ach5 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "5", null);
			Ach5 = true;

		}

		#endregion Achievement 5

		#region Achievement 6

		if (PlayerPrefs.GetInt ("CollectSpeedUpPower") == 2 && Ach6 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "6", null);
			Ach6 = true;

		}

		#endregion Achievement 6

		#region Achievement 7

		// The score checks use >= rather than ==. A score that jumps to 120000 in one frame sends
		// 7, 11 and 14 on that same frame, in that order.
		if (PlayerPrefs.GetInt ("CurrentScore") >= 10000 && Ach7 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "7", null);
			Ach7 = true;

		}

		#endregion Achievement 7

		#region Achievement 8

		if (PlayerPrefs.GetInt ("Car3") == 1 && Ach8 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "8", null);
			Ach8 = true;

		}

		#endregion Achievement 8

		#region Achievement 9

		// Exact comparison, like those for 300 and 600 below. Each fires only on a frame where the
		// time reads exactly that value.
		if (_dataHandler.GetCurrentTime() == 180 && Ach9 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "9", null);
			Ach9 = true;

		}

		#endregion Achievement 9

		#region Achievement 10

		if (_dataHandler.GetCurrentCoins() ==150 && Ach10 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "10", null);
			Ach10 = true;

		}

		#endregion Achievement 10

		#region Achievement 11


		if (PlayerPrefs.GetInt ("CurrentScore") >= 50000 && Ach11 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "11", null);
			Ach11 = true;

		}

		#endregion Achievement 11

		#region Achievement 12

		if (_dataHandler.GetCurrentTime() == 300 && Ach12 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "12", null);
			Ach12 = true;

		}

		#endregion Achievement 12

		#region Achievement 13

		// Fires only when the stored count is exactly 100.
		if (PlayerPrefs.GetInt ("AICarDestroyedinGodMode") == 100 && Ach13 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "13", null);
			Ach13 = true;

		}

		#endregion Achievement 13

		#region Achievement 14

		if (PlayerPrefs.GetInt ("CurrentScore") >= 100000 && Ach14 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "14", null);
			Ach14 = true;

		}

		#endregion Achievement 14

		#region Achievement 15

		if (_dataHandler.GetCurrentTime() == 600 && Ach15 == false) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, "15", null);
			Ach15 = true;

		}

		#endregion Achievement 15

    }
}
