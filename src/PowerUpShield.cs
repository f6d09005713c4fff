using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the crown and speed shields while the matching power-ups are active on
/// PlayerPowerUpHandler.
/// </summary>
public class PowerUpShield : MonoBehaviour {
        public GameObject GodShield;
        public GameObject SpeedShield1;
        public GameObject SpeedShield2;
        public GameObject Crown;

        private bool StartBlink1 = false;
        private bool StartBlink2 = false;

        public Material RedImage;
        public Material BlueImage;/// => The Material that we want to Change Like if We have any image that can be change and specifically the image named here we can change.

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	         ///God Mode
        if (PlayerPowerUpHandler.instance.GodPowerActive)
        {
            Crown.SetActive(true);
        }
        else
        {
            Crown.SetActive(false);
        }
       ///SpeedDown
        if (PlayerPowerUpHandler.instance.SpeedDwnPwrActive)
        {
            // The StartBlink flags make sure only one blink coroutine starts for each activation;
            // they are cleared when the power-up ends, so the next activation starts a new one.
            if(!StartBlink1)
            {
                SpeedShield1.SetActive(true);
                StartCoroutine(VisibleSpeedDwn());///=> this is Coroutine calling
                Debug.Log("Entered");
                StartBlink1 = true;
            }         
            
        }
        else
        {
            SpeedShield1.SetActive(false);
            StartBlink1 = false;
        }
        ///SpeedUp
        if (PlayerPowerUpHandler.instance.SpeedUpPwrActive)
        {
            if(!StartBlink2)
            {
                SpeedShield2.SetActive(true);
                StartCoroutine(VisibleSpeedUp());///=> this is Coroutine calling
                Debug.Log("Entered");
                StartBlink2 = true;
            }           
        }
        else
        {
            SpeedShield2.SetActive(false);
             StartBlink2 = false;

        }
	}
    /// <summary>
    /// Here Whe take the coroutine for ApperearingAndDisAppearing Effect for SpeedDwn
    /// this is given with color so that we can apply
    /// </summary>
    /// <returns></returns>
    IEnumerator VisibleSpeedDwn()
    {
        Debug.Log("Imgae Alpha value" + RedImage.color.a);
        if (PlayerPowerUpHandler.instance.SpeedDwnPwrActive)
        {
            Debug.Log("Visible");

            // Only alpha is changed; the other color channels of the material are kept.
            Color temp = BlueImage.color;
            temp.a = 0f;
            BlueImage.color = temp;
            yield return new WaitForSeconds(0.05f);
            temp.a = 0.35f;
            BlueImage.color = temp;
            yield return new WaitForSeconds(0.05f);
            temp.a = 0f;
            BlueImage.color = temp;
            yield return new WaitForSeconds(0.05f);

            // Each pass starts a new coroutine rather than looping, so one 0.15 second cycle runs
            // at a time until the flag goes false.
            StartCoroutine(VisibleSpeedDwn());
        }
    }
    /// <summary>
    /// Here Whe take the coroutine for ApperearingAndDisAppearing Effect for SpeedUp
    /// this is given with color so that we can apply
    /// </summary>
    /// <returns></returns>
    IEnumerator VisibleSpeedUp()
    {
        if (PlayerPowerUpHandler.instance.SpeedUpPwrActive)
        {
            Debug.Log("Visible");

            Color temp = RedImage.color;
            temp.a = 0f;
            RedImage.color = temp;
            yield return new WaitForSeconds(0.05f);
            temp.a = 0.35f;
            RedImage.color = temp;
            yield return new WaitForSeconds(0.05f);
            temp.a = 0f;
            RedImage.color = temp;
            yield return new WaitForSeconds(0.05f);

            StartCoroutine(VisibleSpeedUp());
        }
    }
}
