/*
 * A popup whose lifetime is mirrored in ShopScript's NotEnoughCoinsPopUp flag. Start sets the
 * flag, and Escape or CloseBtn destroys the popup and clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotEnoughCoins : GuiItemsManagerExtended 
{
	#region Declaration Of Variables
	private static Dictionary<string, int> mValues;
	#endregion

	#region Functions
    private void Start()
    {
        ShopScript.instance.NotEnoughCoinsPopUp = true;
    }
	void Update ()
	{
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            Destroy(gameObject);
            ShopScript.instance.NotEnoughCoinsPopUp = false;
        }
	}

	public override void OnSelectedEvent (GUIItem pItem)
	{
		// Clicks are ignored while the inherited animation flag is set, so no click sound plays
		// either.
		if (mbAnimating)
		{
			return;
		}
		GameSoundsScript.instance.ButtonClick ();
		switch (pItem.name)
        {
                case "VideoBtn":
                // Asks for a video ad and passes ShopScript's InAppPurchase as the callback for
                // the result.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", new ExternalInterfaceHandler.ReceivedCallBack(ShopScript.instance.InAppPurchase));
                break;
                case "CloseBtn":
                Destroy(gameObject);
                ShopScript.instance.NotEnoughCoinsPopUp = false;
                break;
		}
	}
	#endregion
}
