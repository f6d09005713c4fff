using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// God-mode timer bar: counts _iTimeForGodMode down and shows whole seconds and a fill ratio.
/// </summary>
public class ProgressbarScriptGod : MonoBehaviour
{
    public Transform LoadingBar;
    public Text Text;
    [SerializeField]
    private float currentAmount;///we can set the Width for Loading bar here in float.
    [SerializeField]
    private int PowerUpTime;/// The time after which the powerUp Ends
    // Reads the full time each time the panel is switched on, so every pickup starts full.
    void OnEnable()
    {
        currentAmount = PlayerPowerUpHandler.instance._iTimeForGodMode;///the total time for the god powerUp
    }
    // Update is called once per frame
    void Update()
    {
        // A start time of 100 or more never counts down, and the value keeps falling below zero.
        if (currentAmount < 100)
        {
            currentAmount -= Time.deltaTime;
            Debug.Log("CurrentAmount" + currentAmount);
            // The int cast truncates, so 9.99 seconds left shows "9".
            PowerUpTime = (int)currentAmount;
            Text.text = PowerUpTime.ToString();
            Debug.Log("GodMode");
        }
        // Example: 2.5 of 10 seconds left gives a fill of 0.25; a full time of 0 divides by zero.
        LoadingBar.GetComponent<Image>().fillAmount = currentAmount / PlayerPowerUpHandler.instance._iTimeForGodMode;///this is the ratio of what is left on the filled are in the LoadingBar.
    }
}
