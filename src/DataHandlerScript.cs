/*
 * Stores player progress and power-up settings in PlayerPrefs, with each getter and setter pair
 * mapped to one integer key. On a first launch it seeds the starting car selection and 50 coins,
 * and it exposes the component through a static field once Start runs.
 */
using UnityEngine;

public class DataHandlerScript : MonoBehaviour
{
    void Awake()
    {
        // GetInt returns 0 for a missing key, so an unset "FirstTime" marks a fresh install.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("Car0Select", 1);

            Debug.Log("TotalCoins" + GetTotalCoins());

            // This adds to the stored total rather than overwriting it. On a fresh install, 0
            // becomes 50.
            SetTotalCoins(GetTotalCoins() + 50);

            Debug.Log("TotalCoins11" + GetTotalCoins());

            // The flag is written last, so seeding runs once and later launches skip this block.
            PlayerPrefs.SetInt("FirstTime", 1);
        }
    }

    /// <summary>
    /// This is set in Start, not Awake, so it stays unassigned until this component's Start has
    /// run.
    /// </summary>
    public static DataHandlerScript instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }


    public void	SetTotalCoins(int val)
    {
        PlayerPrefs.SetInt("TotalCoins", val);
    }

    public int GetTotalCoins()
    {
        // A missing key reads as 0, so a new player has 0 coins until the first-launch seeding or
        // a later write.
        return PlayerPrefs.GetInt("TotalCoins");
    }


    public void SetCurrentCoins(int val)
    {
        PlayerPrefs.SetInt("CurrentCoins", val);
    }
    public int GetCurrentCoins()
    {
        return PlayerPrefs.GetInt("CurrentCoins");
    }


    public void SetHighScore(int val)
    {
        PlayerPrefs.SetInt("HighScore", val);
    }
    public int GetHighScore()
    {
        return PlayerPrefs.GetInt("HighScore");
    }

    public void SetGodMode(int val)
    {
        PlayerPrefs.SetInt("GodMode", val);
    }
    public int GetGodMode()
    {
        return PlayerPrefs.GetInt("GodMode");
    }


    public void SetAIFreeze(int val)
    {
        PlayerPrefs.SetInt("AiCarFreeze", val);
    }
    public int GetAIFreeze()
    {
        return PlayerPrefs.GetInt("AiCarFreeze");
    }


    public void SetCoinPower(int val)
    {
        PlayerPrefs.SetInt("CoinPower", val);
    }
    public int GetCoinPower()
    {
        return PlayerPrefs.GetInt("CoinPower");
    }

    public void SetSpeedDown(int val)
    {
        PlayerPrefs.SetInt("SpeedDown", val);
    }
    public int GetSpeedDown()
    {
        return PlayerPrefs.GetInt("SpeedDown");
    }

    public void SetSpeedUp(int val)
    {
        PlayerPrefs.SetInt("SpeedUp", val);
    }
    public int GetSpeedUp()
    {
        return PlayerPrefs.GetInt("SpeedUp");
    }



    public void SetCurrentTime(int val)
    {
        PlayerPrefs.SetInt("CurrentGameTime", val);
    }
    public int GetCurrentTime()
    {
        return PlayerPrefs.GetInt("CurrentGameTime");
    }
}
