using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the freeze power-up down from its full time and shows the whole seconds left plus a
/// shrinking fill.
/// </summary>
public class PrgBarFreeze : MonoBehaviour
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
        // The full time is read again in Update as the divisor, so a value of 0 makes the fill
        // divide by zero.
        currentAmount = PlayerPowerUpHandler.instance._iTimeForEnemyFreez;
        
    }
    // Update is called once per frame
    void Update()
    {
        // Counting only happens under 100, so a start time of 100 or more never counts down.
        if (currentAmount < 100)
        {
            currentAmount -= Time.deltaTime;
            Debug.Log("CurrentAmount" + currentAmount);
            // The cast truncates, so 4.7 seconds left shows "4".
            PowerUpTime = (int)currentAmount;
            Text.text = PowerUpTime.ToString();
            Debug.Log("Freezer");

        }
        // Example: 3 of 10 seconds left gives a fill of 0.3.
        LoadingBar.GetComponent<Image>().fillAmount = currentAmount / PlayerPowerUpHandler.instance._iTimeForEnemyFreez;/// this is the ratio of what is left on the filled are in the LoadingBar.
    }
}
