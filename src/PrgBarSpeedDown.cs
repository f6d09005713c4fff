using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed-down timer bar: counts _iTimeForSpeedDown down and shows whole seconds and a fill ratio.
/// </summary>
public class PrgBarSpeedDown : MonoBehaviour
{
    public Transform LoadingBar;
    public Text Text;
    [SerializeField]
    private float currentAmount;///we can set the Width for Loading bar here in float.
    [SerializeField]
    private int PowerUpTime;// Here the time for the Powerups are shown
    // Reads the full time each time the panel is switched on, so every pickup starts full.
    void OnEnable()
    {
        currentAmount = PlayerPowerUpHandler.instance._iTimeForSpeedDown;
        
    }
    // Update is called once per frame
    void Update()
    {
        // A start time of 100 or more never counts down; the value can also go below zero.
        if (currentAmount < 100)
        {
            currentAmount -= Time.deltaTime;
            Debug.Log("CurrentAmount" + currentAmount);
            // Truncates toward zero, so 2.9 shows "2", and -0.5 shows "0".
            PowerUpTime = (int)currentAmount;
            Text.text = PowerUpTime.ToString();
            Debug.Log("SpeedDown");
        }
        // Example: 5 of 20 seconds left gives a fill of 0.25; a full time of 0 divides by zero.
        LoadingBar.GetComponent<Image>().fillAmount = currentAmount / PlayerPowerUpHandler.instance._iTimeForSpeedDown;/// this is the ratio of what is left on the filled are in the LoadingBar.
    }
}
