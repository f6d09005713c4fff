/*
 * Applies the power-up the player picks up and counts down the timed ones. PowerUpSelector reads
 * the chosen index from PowerScript and dispatches to a coin, AI speed-up, speed-down, freeze,
 * AI-destroy or god-mode handler. Each timed handler replaces its CustomTimer with a fresh one,
 * set to a duration that UpgradePowerUp derives from PlayerPrefs, and shows its label. Update
 * ticks every running timer, writes the seconds left to its label and PlayerPrefs, and at expiry
 * hides the label. The labels arrive through the Add…Text methods and are null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerPowerUpHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static PlayerPowerUpHandler instance;
    public GameObject _gParticleForGodModeCollision;
    [SerializeField]
    bool mbIsInGodMode;
    public GameDataHandler _ScrGameDataHandler;
    DataHandlerScript _dataHandler;
    /// <summary>
    /// Wraps the serialized field, so god mode can also be set from the Inspector as well as by
    /// OnGodMode and GodModeOff.
    /// </summary>
    public bool _bIsInGodMode { get { return mbIsInGodMode; } set { mbIsInGodMode = value; } }

    /// <summary>
    /// Each flag goes true on every frame its timer is still running and false on the frame it
    /// expires.
    /// </summary>
    public bool GodPowerActive = false;
    public bool FreezePwrActive = false;
    public bool SpeedUpPwrActive = false;
    public bool SpeedDwnPwrActive = false;

    /// <summary>
    /// Defaults only; Start overwrites all five through UpgradePowerUp.
    /// </summary>
    public int _iTimeForGodMode = 10;
    public int _iTimeForEnemyFreez = 10;
    public int _iTimeForSpeedUp = 10;
    public int _iTimeForSpeedDown = 10;
    public int CoinpowerValue = 10;

    /// <summary>
    /// Each activation replaces the timer object, so picking up the same power-up again starts its
    /// countdown over at full length instead of adding to it.
    /// </summary>
    public CustomTimer mGodModeTimer = new CustomTimer();
    public CustomTimer mSpeedUpTimer = new CustomTimer();
    public CustomTimer mSpeedDownTimer = new CustomTimer();
    public CustomTimer mAiCarFreezTimer = new CustomTimer();

    int _iRandomPowerUp;
    Text mGodModeText;
    Text mGodModeTimerText;
    Text mSpeedUpText;
    Text mSpeedUpTimetText;
    public Text mSpeedDownText;
    public Text mSpeedDownTimerText;
    Text mAiCarFreezText;
    Text mAiCarFreezTimerText;
    Text mAiCardestroyText;
    Text mCollectableText;
    // The texts' own scales, kept when they are handed in, so an animation that starts while
    // another runs grows from these and not from an enlarged scale.
    Vector3 mV3CarBlastText;
    Vector3 mV3TextScale;
    // The running animations, stopped when the same text is animated again so they don't hide it early.
    Coroutine mCarBlastRoutine;
    Coroutine mCoinRoutine;
    void Start()
    {
        instance = this;
        _dataHandler = DataHandlerScript.instance;
        UpgradePowerUp();

    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key never set, so with no upgrades every value is 10.
    /// Upgrades lengthen god mode, freeze and speed-down and raise the coin payout, but shorten
    /// speed-up: a stored TimeforSpeedUp of 3 gives 7 seconds.
    /// </summary>
    void UpgradePowerUp()
    {
        _iTimeForGodMode = PlayerPrefs.GetInt("TimeForGodMode") + 10;
        _iTimeForEnemyFreez = PlayerPrefs.GetInt("TimeforFreezer") + 10;
        _iTimeForSpeedUp = 10 - PlayerPrefs.GetInt("TimeforSpeedUp");
        _iTimeForSpeedDown = PlayerPrefs.GetInt("TimeforSpeedDown") + 10;
        CoinpowerValue = PlayerPrefs.GetInt("CoinPowerValue") + 10;
    }
    /// <summary>
    /// Only levels 1 to 5 change anything, and each stores twice the level (level + level). Level 3
    /// stores 6, so UpgradePowerUp makes god mode last 16 seconds.
    /// </summary>
    public void GodModeUpgrade()
    {
        if (_dataHandler.GetGodMode() == 1)
        {
            PlayerPrefs.SetInt("TimeForGodMode", (_dataHandler.GetGodMode() + 1));
            UpgradePowerUp();
        }
        else if (_dataHandler.GetGodMode() == 2)
        {
            PlayerPrefs.SetInt("TimeForGodMode", (_dataHandler.GetGodMode() + 2));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetGodMode() == 3)
        {
            PlayerPrefs.SetInt("TimeForGodMode", (_dataHandler.GetGodMode() + 3));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetGodMode() == 4)
        {
            PlayerPrefs.SetInt("TimeForGodMode", (_dataHandler.GetGodMode() + 4));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetGodMode() == 5)
        {
            PlayerPrefs.SetInt("TimeForGodMode", (_dataHandler.GetGodMode() + 5));
            UpgradePowerUp();

        }

    }
    /// <summary>
    /// Same rule as GodModeUpgrade: level 2 stores 4, giving a 14 second freeze. Levels outside 1
    /// to 5 leave the stored value as it is.
    /// </summary>
    public void AiFreezerIncrease()
    {
        if (_dataHandler.GetAIFreeze() == 1)
        {
            PlayerPrefs.SetInt("TimeforFreezer", (_dataHandler.GetAIFreeze() + 1));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetAIFreeze() == 2)
        {
            PlayerPrefs.SetInt("TimeforFreezer", (_dataHandler.GetAIFreeze() + 2));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetAIFreeze() == 3)
        {
            PlayerPrefs.SetInt("TimeforFreezer", (_dataHandler.GetAIFreeze() + 3));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetAIFreeze() == 4)
        {
            PlayerPrefs.SetInt("TimeforFreezer", (_dataHandler.GetAIFreeze() + 4));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetAIFreeze() == 5)
        {
            PlayerPrefs.SetInt("TimeforFreezer", (_dataHandler.GetAIFreeze() + 5));
            UpgradePowerUp();

        }

    }
    /// <summary>
    /// Stores twice the coin power level, so level 4 stores 8 and a coin cluster pays 18.
    /// </summary>
    public void CoinPower()
    {
        PlayerPrefs.SetInt("CoinPowerValue", (_dataHandler.GetCoinPower() * 2));
        UpgradePowerUp();
    }
    /// <summary>
    /// Stores the level itself, which UpgradePowerUp subtracts from 10. Level 2 gives an 8 second
    /// speed-up, and level 10 or more a duration of zero or less.
    /// </summary>
    public void SpeedUpIncrease()
    {
        PlayerPrefs.SetInt("TimeforSpeedUp", (_dataHandler.GetSpeedUp()));
        UpgradePowerUp();
    }
    /// <summary>
    /// Level n from 1 to 5 stores 2n. Level 5 stores 10, giving a 20 second speed-down.
    /// </summary>
    public void SpeedDownIncrease()
    {
        if (_dataHandler.GetSpeedDown() == 1)
        {
            PlayerPrefs.SetInt("TimeforSpeedDown", (_dataHandler.GetSpeedDown() + 1));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetSpeedDown() == 2)
        {
            PlayerPrefs.SetInt("TimeforSpeedDown", (_dataHandler.GetSpeedDown() + 2));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetSpeedDown() == 3)
        {
            PlayerPrefs.SetInt("TimeforSpeedDown", (_dataHandler.GetSpeedDown() + 3));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetSpeedDown() == 4)
        {
            PlayerPrefs.SetInt("TimeforSpeedDown", (_dataHandler.GetSpeedDown() + 4));
            UpgradePowerUp();

        }
        else if (_dataHandler.GetSpeedDown() == 5)
        {    PlayerPrefs.SetInt("TimeforSpeedDown", (_dataHandler.GetSpeedDown() + 5));
            UpgradePowerUp();

        }

    }
    /// <summary>
    /// Grows the text to 1.2, 1.4 and then 1.6 times its size in 0.1 s steps. It holds for 0.5 s,
    /// then restores the scale it was handed in with and hides the text.
    /// </summary>
    IEnumerator CarBlastText()
    {
        yield return new WaitForSeconds(0.1f);
        mAiCardestroyText.gameObject.transform.localScale = 1.2f * mV3CarBlastText;
        yield return new WaitForSeconds(0.1f);
        mAiCardestroyText.gameObject.transform.localScale = 1.4f * mV3CarBlastText;
        yield return new WaitForSeconds(0.1f);
        mAiCardestroyText.gameObject.transform.localScale = 1.6f * mV3CarBlastText;
        yield return new WaitForSeconds(0.5f);
        mAiCardestroyText.gameObject.transform.localScale = mV3CarBlastText;
        mAiCardestroyText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Grows the coin text in 0.2 s steps, then restores the scale kept in AddAiCarDestroyText and
    /// hides the text, about a second after the pickup.
    /// </summary>
    IEnumerator CoinCollector()
    {
        yield return new WaitForSeconds(0.2f);
        mCollectableText.gameObject.transform.localScale = 1.2f * mV3TextScale;
        yield return new WaitForSeconds(0.2f);
        mCollectableText.gameObject.transform.localScale = 1.4f * mV3TextScale;
        yield return new WaitForSeconds(0.2f);
        mCollectableText.gameObject.transform.localScale = 1.6f * mV3TextScale;
        yield return new WaitForSeconds(0.2f);
        mCollectableText.gameObject.transform.localScale = 1.8f * mV3TextScale;
        yield return new WaitForSeconds(0.2f);
        mCollectableText.gameObject.transform.localScale = 2.0f * mV3TextScale;
        mCollectableText.gameObject.transform.localScale = mV3TextScale;
        mCollectableText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Adds CoinpowerValue to three counters: the run's looted count in GameDataHandler, and the
    /// current and total coins in DataHandlerScript. It then shows the amount and restarts the
    /// grow-and-hide animation.
    /// </summary>
    public void CoinCluster()
    {
        _ScrGameDataHandler.LootedCoin(CoinpowerValue);
        _dataHandler.SetCurrentCoins(_dataHandler.GetCurrentCoins() + CoinpowerValue);
        _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + CoinpowerValue);
        mCollectableText.gameObject.SetActive(true);
        mCollectableText.text = CoinpowerValue + "  Coins Collected";
        if (mCoinRoutine != null)
            StopCoroutine(mCoinRoutine);
        mCoinRoutine = StartCoroutine(CoinCollector());
    }
    /// <summary>
    /// Starts the speed-up countdown from _iTimeForSpeedUp, shows its label and raises AiHandler's
    /// speed-up event. SpeedUpOff runs when Update sees this timer end.
    /// </summary>
    public void SpeedUpPower()
    {
        mSpeedUpTimer = new CustomTimer();
        Debug.Log("mSpeedUpTimer" + mSpeedUpTimer);
        Debug.Log("_iTimeForSpeedUp" + _iTimeForSpeedUp);
        mSpeedUpTimer.StartTimerWithValue = _iTimeForSpeedUp;
        Debug.Log("mSpeedUpTimer.StartTimerWithValue" + mSpeedUpTimer.StartTimerWithValue);
        mSpeedUpText.gameObject.SetActive(true);
        AiHandler.instance.SpeedUpEvent();
    }
    public void SpeedDownPower()
    {
        mSpeedDownTimer = new CustomTimer();
        mSpeedDownTimer.StartTimerWithValue = _iTimeForSpeedDown;
        mSpeedDownText.gameObject.SetActive(true);
        AiHandler.instance.SpeedDownEvent();
    }
    /// <summary>
    /// Follows the same pattern as speed-down, using _iTimeForEnemyFreez, and AiCarFreezOff runs at
    /// expiry.
    /// </summary>
    public void EnemyFreezPower()
    {
        mAiCarFreezTimer = new CustomTimer();
        mAiCarFreezTimer.StartTimerWithValue = _iTimeForEnemyFreez;
        mAiCarFreezText.gameObject.SetActive(true);
        AiHandler.instance.EnemyFreezEvent();

    }
    public void AiCarDestroy()
    {
        mAiCardestroyText.gameObject.SetActive(true);
        AiHandler.instance.AiCarDestroyEvent();
        // The blasts slow time down; it goes back to normal 0.8 seconds later, as on a god-mode hit.
        PlayerCarController.instance.Invoke("TimeScale1", 0.8f);
        if (mCarBlastRoutine != null)
            StopCoroutine(mCarBlastRoutine);
        mCarBlastRoutine = StartCoroutine(CarBlastText());
    }
    /// <summary>
    /// God mode raises no AiHandler event; only the flag, the timer and the label change here.
    /// GodModeOff clears the flag when Update sees the timer end.
    /// </summary>
    public void OnGodMode()
    {
        _bIsInGodMode = true;
        mGodModeTimer = new CustomTimer();
        mGodModeTimer.StartTimerWithValue = _iTimeForGodMode;
        mGodModeText.gameObject.SetActive(true);
    }
    void GodModeOff()
    {
        _bIsInGodMode = false;
        mGodModeText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the label, but calls AiCarNormalEvent only if neither the speed-down nor the freeze
    /// timer is still running. For example, if the freeze timer has 4 s left when speed-up ends,
    /// the AI cars are not reset now.
    /// </summary>
    void SpeedUpOff()
    {
        mSpeedUpText.gameObject.SetActive(false);
        if (!mSpeedDownTimer.isTimerRunning && !mAiCarFreezTimer.isTimerRunning)
        {
            AiHandler.instance.AiCarNormalEvent();
        }
    }
    void SpeedDownOff()
    {
        mSpeedDownText.gameObject.SetActive(false);
        if (!mSpeedUpTimer.isTimerRunning && !mAiCarFreezTimer.isTimerRunning)
        {
            AiHandler.instance.AiCarNormalEvent();
        }
    }
    void AiCarFreezOff()
    {
        mAiCarFreezText.gameObject.SetActive(false);
        if (!mSpeedUpTimer.isTimerRunning && !mSpeedDownTimer.isTimerRunning)
        {
            AiHandler.instance.AiCarNormalEvent();
        }
    }

    /// <summary>
    /// Indexes 0 to 5 map, in order, to coins, speed-up, speed-down, freeze, AI destroy and god
    /// mode; any other value does nothing.
    /// </summary>
    public void PowerUpSelector()
    {
        _iRandomPowerUp = PowerScript.instance._iRandomPowerUp;
        switch (_iRandomPowerUp)
        {

            case 0:
                CoinCluster();
                break;
            case 1:
                SpeedUpPower();
                break;
            case 2:
                SpeedDownPower();
                break;
            case 3:
                EnemyFreezPower();
                break;
            case 4:
                AiCarDestroy();
                break;
            case 5:
                OnGodMode();
                break;



        }

    }
    /// <summary>
    /// The four timers are checked independently, so several power-ups can count down at once.
    /// RunTimer returning false is treated as the end of a countdown.
    /// </summary>
    void Update()
    {
        if (mGodModeTimer.isTimerRunning)
        {
            if (mGodModeTimer.RunTimer())
            {
                // The seconds left round the elapsed time up: with a 16 second god mode and 3.2
                // passed, CeilToInt gives 4 and the label shows 12.
                int mPowerTimeValue = (_iTimeForGodMode - Mathf.CeilToInt(mGodModeTimer.TimerPassed));
                mGodModeTimerText.text = string.Empty + mPowerTimeValue;
                GodPowerActive = true;
                // The remaining seconds are written to PlayerPrefs every frame, and 0 is written
                // at expiry.
                PlayerPrefs.SetInt("TimerGodMode",mPowerTimeValue);
            }
            else
            {
                PlayerPrefs.SetInt("TimerGodMode",0);
                GodPowerActive = false;
                GodModeOff();
            }
        }
        if (mSpeedUpTimer.isTimerRunning)
        {
            if (mSpeedUpTimer.RunTimer())
            {
                int mPowerTimeValue = (_iTimeForSpeedUp - Mathf.CeilToInt(mSpeedUpTimer.TimerPassed));
                mSpeedUpTimetText.text = string.Empty + mPowerTimeValue;
                SpeedUpPwrActive = true;
                PlayerPrefs.SetInt("TimerSpeedUp",mPowerTimeValue);
            }

            else
            {
                PlayerPrefs.SetInt("TimerSpeedUp",0);
                SpeedUpPwrActive = false;
                SpeedUpOff();
            }
        }
        if (mSpeedDownTimer.isTimerRunning)

        {
            if (mSpeedDownTimer.RunTimer())
            {
                int mPowerTimeValue = (_iTimeForSpeedDown - Mathf.CeilToInt(mSpeedDownTimer.TimerPassed));
                mSpeedDownTimerText.text = string.Empty + mPowerTimeValue;
                SpeedDwnPwrActive = true;
                PlayerPrefs.SetInt("TimerSpeedDown",mPowerTimeValue);
            }
            else
            {
                PlayerPrefs.SetInt("TimerSpeedDown",0);
                SpeedDwnPwrActive = false;
                SpeedDownOff();
            }
        }
        if (mAiCarFreezTimer.isTimerRunning)
        {
            if (mAiCarFreezTimer.RunTimer())
            {
                int mPowerTimeValue = (_iTimeForEnemyFreez - Mathf.CeilToInt(mAiCarFreezTimer.TimerPassed));
                mAiCarFreezTimerText.text = string.Empty + mPowerTimeValue;
                FreezePwrActive = true;
                PlayerPrefs.SetInt("TimerFreeze",mPowerTimeValue);

            }
            else
            {
                PlayerPrefs.SetInt("TimerFreeze",0);
                FreezePwrActive = false;
                AiCarFreezOff();
            }
        }

    }

    /// <summary>
    /// The label passed in must have a Text on its first child, which shows the seconds. It starts
    /// at "0" and stays hidden until OnGodMode shows it.
    /// </summary>
    public void AddGodModeText(Text powerTimer)
    {
        mGodModeText = powerTimer;
        mGodModeTimerText = mGodModeText.transform.GetChild(0).GetComponent<Text>();
        mGodModeTimerText.text = "0";
        mGodModeText.gameObject.SetActive(false);
    }
    public void AddSpeedUpText(Text SpeedUpText)
    {
        mSpeedUpText = SpeedUpText;
        mSpeedUpTimetText = mSpeedUpText.transform.GetChild(0).GetComponent<Text>();
        mSpeedUpTimetText.text = "0";
        mSpeedUpText.gameObject.SetActive(false);
    }
    public void AddSpeedDownText(Text SpeeddownText)
    {
        mSpeedDownText = SpeeddownText;
        mSpeedDownTimerText = mSpeedDownText.transform.GetChild(0).GetComponent<Text>();
        Debug.Log("AddSpeedDownText=Added");
        mSpeedDownTimerText.text = "0";
        mSpeedDownText.gameObject.SetActive(false);
    }
    public void AddAiCarFreezText(Text AiCarFreezText)
    {
        mAiCarFreezText = AiCarFreezText;
        mAiCarFreezTimerText = mAiCarFreezText.transform.GetChild(0).GetComponent<Text>();
        mAiCarFreezTimerText.text = "0";
        mAiCarFreezText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Both scales are read here, before any animation has enlarged them. This pair must be added
    /// before CoinCluster or AiCarDestroy runs.
    /// </summary>
    public void AddAiCarDestroyText(Text AiCarDestroyText, Text CollectableText)
    {
        mAiCardestroyText = AiCarDestroyText;
        mCollectableText = CollectableText;
        mV3CarBlastText = mAiCardestroyText.transform.localScale;
        mV3TextScale = mCollectableText.transform.localScale;
        mCollectableText.gameObject.SetActive(false);
        mAiCardestroyText.gameObject.SetActive(false);
    }
}
