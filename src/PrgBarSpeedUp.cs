using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed-up timer bar: counts _iTimeForSpeedUp down and shows whole seconds and a fill ratio.
/// </summary>
public class PrgBarSpeedUp : MonoBehaviour
{
    public Transform LoadingBar;
    public Text Text;
    [SerializeField]
    private float currentAmount;///we can set the Width for Loading bar here in float.
    [SerializeField]
    private int PowerUpTime;///how much time the powerUp can work

    // Reads the full time each time the panel is switched on, so every pickup starts full.
    void OnEnable()
    {
        currentAmount = PlayerPowerUpHandler.instance._iTimeForSpeedUp;
    }

    // Update is called once per frame
    void Update()
    {
        // Counting only happens under 100; nothing stops the countdown at zero.
        if (currentAmount < 100)
        {
            currentAmount -= Time.deltaTime;
            Debug.Log("CurrentAmount" + currentAmount);
            // The cast drops the fraction, so 7.8 seconds left shows "7".
            PowerUpTime = (int)currentAmount;
            Text.text = PowerUpTime.ToString();
            Debug.Log("SpeedUp");
        }
        // Example: 6 of 12 seconds left gives a fill of 0.5; a full time of 0 divides by zero.
        LoadingBar.GetComponent<Image>().fillAmount = currentAmount / PlayerPowerUpHandler.instance._iTimeForSpeedUp;/// this is the ratio of what is left on the filled are in the LoadingBar.
    }
}
