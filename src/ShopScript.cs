/*
 * Runs the shop screen. It switches between car, coin and power-up panels, sells five power-up
 * upgrade tracks for in-game coins, and lets the player unlock, temporarily unlock and select four
 * extra cars beside a default one. Coin totals and upgrade levels are read and written through
 * DataHandlerScript, while car ownership and selection are PlayerPrefs integers keyed "CarN",
 * "CarNTemporary" and "CarNSelect". Button presses arrive in OnSelectedEvent, and store and
 * video-ad requests go out through ExternalInterfaceHandler.SendRequest and come back in
 * InAppPurchase, which credits coins or unlocks cars. After each change, CheckPowerUps and
 * CheckCars re-read the stored state and rewrite the labels and button visibility, which is why
 * Start must run first to cache the data handler they use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inherits mbAnimating, _ScreenManager and RemoveGUIItemManager from GuiItemsManagerExtended, and
/// overrides its OnSelectedEvent hook to receive presses from the GUI items on this screen.
/// </summary>
public class ShopScript : GuiItemsManagerExtended
{
    /// <summary>
    /// Assigned in Start, so it is null until a shop has started and afterwards refers to the most
    /// recently started shop.
    /// </summary>
    public static ShopScript instance;
    /// <summary>
    /// After Start (when the game state is one of the three shop states) and after each tab button
    /// press, exactly one of these three panels is active.
    /// </summary>
    public GameObject CoinsPanel;
    public GameObject CarsPanel;
    public GameObject PowerUpsPanel;

    /// <summary>
    /// Treated as a prefab: each failed purchase or upgrade passes it to Instantiate, so every
    /// failure spawns a new copy rather than toggling one object.
    /// </summary>
    public GameObject NotEnoughCoinsPanel;
    /// <summary>
    /// Confirmation panel for a locked car. While it is open, one of the Car1 to Car4 flags names
    /// the car it concerns, and Escape closes it instead of leaving the shop.
    /// </summary>
    public GameObject CarPurchasePanel;

    /// <summary>
    /// Per-car buy buttons, hidden once the matching "CarN" key is 1, either by the car refreshers
    /// or directly by InAppPurchase.
    /// </summary>
    public GameObject BuyCar1, BuyCar2, BuyCar3, BuyCar4;
    /// <summary>
    /// Hidden by FirstCar to ForthCar alongside the buy buttons once a car is owned; InAppPurchase
    /// hides only BuyCarN and relies on the CheckCars call that follows it to hide the trail.
    /// </summary>
    public GameObject Buy1Trail, Buy2Trail, Buy3Trail, Buy4Trail;
    /// <summary>
    /// Shows DataHandlerScript's coin total; every path that changes coins rewrites it right after
    /// the change.
    /// </summary>
    public Text _CoinsText;

    /// <summary>
    /// Label for the default car: "Selected" whenever Car1Select to Car4Select are all 0, whatever
    /// Car0Select holds, because Update rewrites it from that test every frame.
    /// </summary>
    public Text Car0text;
    public Text Car1text;
    public Text Car2text;
    public Text Car3text;
    public Text Car4text;

    /// <summary>
    /// Level markers for each upgrade track: reaching level i activates element i - 1, so each
    /// array needs at least five entries for a full track.
    /// </summary>
    public GameObject[] UpgradeGodMode;
    public GameObject[] UpgradeCarFreeze;
    /// <summary>
    /// Despite its name, this array is filled by CheckCoinPowerup, so it holds the markers for the
    /// coin upgrade track.
    /// </summary>
    public GameObject[] UpgradeCarDestroy;
    public GameObject[] UpgradeSpeedDown;
    public GameObject[] UpgradeSpeedUp;
    /// <summary>
    /// Index order for both arrays is god mode 0, AI freeze 1, coin 2, speed down 3, speed up 4;
    /// the check methods address them by these fixed indexes.
    /// </summary>
    public Button[] UpgradeBtns;
    /// <summary>
    /// Shows the next upgrade cost, or "FULL POWER" once a track reaches level 5.
    /// </summary>
    public Text[] FullPowerText;

    /// <summary>
    /// Display-only costs: element L is shown while the track is at level L, so elements 0 to 4 are
    /// read. The amounts actually charged in OnSelectedEvent are literals (100, 300, 500, 1000,
    /// 1500), so editing these arrays changes only the labels.
    /// </summary>
    public int[] GodModeUpgradeCost;
    public int[] AiFreezeUpgradeCost;
    public int[] CoinUpgradeCost;
    public int[] SpeedDownUpgradeCost;
    public int[] SpeedUpUpgradeCost;

    /// <summary>
    /// While true, Update ignores Escape entirely.
    /// </summary>
    public bool NotEnoughCoinsPopUp;

    /// <summary>
    /// Cached in Start from DataHandlerScript.instance; every coin and upgrade read or write goes
    /// through it.
    /// </summary>
    DataHandlerScript _dataHandler;

    /// <summary>
    /// Price text on the car purchase panel, written by setPrice.
    /// </summary>
    public Text AmountTxt;

    /// <summary>
    /// Which locked car the purchase panel was opened for. The Car buttons set one flag; closing
    /// the panel or completing an unlock clears it. PurchaseButton, VirtualMoney and VideoAdd read
    /// these flags to decide what to buy.
    /// </summary>
    public bool Car1;
    public bool Car2;
    public bool Car3;
    public bool Car4;

    /// <summary>
    /// Order matters here: the data handler must be cached before the label refreshers at the end
    /// run, because they call into it.
    /// </summary>
    void Start()
    {     

        // Publishes this component through the static field as soon as the screen starts.
        instance = this;
        // Assigns the Activate value to the external handler's background full-ad setting each
        // time the shop opens.
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        // Must run before CheckPowerUps and CheckCars, which dereference _dataHandler.
        _dataHandler = DataHandlerScript.instance;
        // Starting with the purchase panel hidden lets the first Escape press take one of the
        // leave-the-shop branches in Update.
        CarPurchasePanel.SetActive(false);
        // Opens the tab recorded in the global game state. For any state other than the three shop
        // states, none of the panels is touched and they keep their scene defaults.
        if (GameScreenHandler.instance._gameStates == GameStates.ShopCars)
        {
            CarsPanel.SetActive(true);
            CoinsPanel.SetActive(false);
            PowerUpsPanel.SetActive(false);
        }
        else if (GameScreenHandler.instance._gameStates == GameStates.ShopCoins)
        {
            CarsPanel.SetActive(false);
            CoinsPanel.SetActive(true);
            PowerUpsPanel.SetActive(false);
        }
        else if (GameScreenHandler.instance._gameStates == GameStates.ShopPowerUps)
        {
            CarsPanel.SetActive(false);
            CoinsPanel.SetActive(false);
            PowerUpsPanel.SetActive(true);
        }
        // Seeds the coin label. It is refreshed only by the handlers that change coins, not every
        // frame.
        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
        // Power-up labels and markers first, then car labels; the two refreshers read independent
        // state, so their order does not affect the result.
        CheckPowerUps();
        CheckCars();
    }
    /// <summary>
    /// Polls Escape every frame and re-derives the default car label. The three Escape branches are
    /// tried in order, and the NotEnoughCoinsPopUp test in each suppresses Escape while that popup
    /// is up.
    /// </summary>
    void Update()
    {
        // First branch: the shop was entered from the main menu and no purchase panel is open, so
        // the inherited RemoveGUIItemManager is called with this page's name and "MainMenu", and
        // the game state is set to match.
        if (Input.GetKeyUp(KeyCode.Escape) && NotEnoughCoinsPopUp == false && GameScreenHandler.instance._shopBack == ShopPath.MainMenu && CarPurchasePanel.active == false)
        {
            RemoveGUIItemManager("ShopPageIOS", "MainMenu", _ScreenManager, 0, true, 0);
            GameScreenHandler.instance._gameStates = GameStates.MainMenu;
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && NotEnoughCoinsPopUp == false && CarPurchasePanel.active == true)
        {
            // An open purchase panel takes priority over leaving. Because this branch is tried
            // before the game-over one, Escape with the panel open only closes the panel. Clearing
            // all four flags ensures a later PurchaseButton or VideoAdd press cannot act on a
            // stale car.
            CarPurchasePanel.SetActive(false);
            Car1 = false; Car2 = false; Car3 = false; Car4 = false;
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && NotEnoughCoinsPopUp == false && GameScreenHandler.instance._shopBack == ShopPath.GameOverShop)
        {
            // Reached only when the purchase panel is closed, since the branch above handles the
            // open case; it returns to the game-over screen.
            RemoveGUIItemManager("ShopPageIOS", "GameOverScreen", _ScreenManager, 0, true, 0);
            GameScreenHandler.instance._gameStates = GameStates.GameOver;
        }

        // Same test as DefaultCar, repeated each frame, so any "Select"/"Selected" value another
        // handler writes to Car0text lasts at most one frame.
        if (PlayerPrefs.GetInt("Car1Select") == 0 && PlayerPrefs.GetInt("Car2Select") == 0 && PlayerPrefs.GetInt("Car3Select") == 0 && PlayerPrefs.GetInt("Car4Select") == 0)
        { Car0text.text = "Selected"; }
        else { Car0text.text = "Select"; }
    }
    /// <summary>
    /// Rewrites all five car labels from PlayerPrefs. The handlers call it after changing any car
    /// key, so it overrides the labels they set by hand just before.
    /// </summary>
    void CheckCars()
    {
        DefaultCar();
        FirstCar();
        SecondCar();
        ThirdCar();
        ForthCar();
    }
    /// <summary>
    /// Car0Select is never consulted. With all four extra cars unselected the label reads
    /// "Selected"; for example, after the Car0 button clears Car0Select, this call turns the label
    /// back to "Selected" if none of Car1 to Car4 is selected.
    /// </summary>
    void DefaultCar()
    {
        if (PlayerPrefs.GetInt("Car1Select") == 0 && PlayerPrefs.GetInt("Car2Select") == 0 && PlayerPrefs.GetInt("Car3Select") == 0 && PlayerPrefs.GetInt("Car4Select") == 0)
        { Car0text.text = "Selected"; }
        else { Car0text.text = "Select"; }
    }

    /// <summary>
    /// Label rules for car 1. Locked means neither permanently owned ("Car1") nor temporarily
    /// unlocked ("Car1Temporary"); otherwise the label follows Car1Select, and the buy and trail
    /// buttons are hidden only for permanent ownership.
    /// </summary>
    void FirstCar()
    {
        // A locked car shows only "Locked"; the buy buttons are left in whatever visibility they
        // had.
        if (PlayerPrefs.GetInt("Car1") == 0 && PlayerPrefs.GetInt("Car1Temporary") == 0)
        {
            Car1text.text = "Locked";
        }

        else if (PlayerPrefs.GetInt("Car1Select") == 0 || PlayerPrefs.GetInt("Car1Temporary") == 0)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a car that was never selected
            // reads "Select".
            if (PlayerPrefs.GetInt("Car1Select") == 0)
                Car1text.text = "Select";
            else
                Car1text.text = "Selected";


            // A temporary unlock alone keeps the buy buttons visible, so the car can still be
            // bought permanently.
            if (PlayerPrefs.GetInt("Car1") == 1)
            {
                Buy1Trail.SetActive(false);
                BuyCar1.SetActive(false);
            }
        }

        else
        {
            // Reached when Car1Select and Car1Temporary are both 1; it applies the same label and
            // button rules as the branch above.
            if (PlayerPrefs.GetInt("Car1Select") == 0)
                Car1text.text = "Select";
            else
                Car1text.text = "Selected";

            if (PlayerPrefs.GetInt("Car1") == 1)
            {
                Buy1Trail.SetActive(false);
                BuyCar1.SetActive(false);
            }

        }

    }
    /// <summary>
    /// Same rules as FirstCar, applied to the "Car2" keys, Car2text and the second buy and trail
    /// buttons.
    /// </summary>
    void SecondCar()
    {
        // Locked when neither the permanent nor the temporary key is set.
        if (PlayerPrefs.GetInt("Car2") == 0 && PlayerPrefs.GetInt("Car2Temporary") == 0)
        {
            Car2text.text = "Locked";
        }

        else if (PlayerPrefs.GetInt("Car2Select") == 0 || PlayerPrefs.GetInt("Car2Temporary") == 0)
        {
            if (PlayerPrefs.GetInt("Car2Select") == 0)
                Car2text.text = "Select";
            else
                Car2text.text = "Selected";

            // Permanent ownership hides both purchase buttons for this car.
            if (PlayerPrefs.GetInt("Car2") == 1)
            {
                Buy2Trail.SetActive(false);
                BuyCar2.SetActive(false);
            }

        }
        else
        {
            if (PlayerPrefs.GetInt("Car2Select") == 0)
                Car2text.text = "Select";
            else
                Car2text.text = "Selected";

            if (PlayerPrefs.GetInt("Car2") == 1)
            {
                Buy2Trail.SetActive(false);
                BuyCar2.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Same rules as FirstCar, applied to the "Car3" keys and the third label and buttons.
    /// </summary>
    void ThirdCar()
    {
        if (PlayerPrefs.GetInt("Car3") == 0 && PlayerPrefs.GetInt("Car3Temporary") == 0)
        {
            Car3text.text = "Locked";
        }

        else if (PlayerPrefs.GetInt("Car3Select") == 0 || PlayerPrefs.GetInt("Car3Temporary") == 0)
        {
            if (PlayerPrefs.GetInt("Car3Select") == 0)
                Car3text.text = "Select";
            else
                Car3text.text = "Selected";

            // Buttons stay visible for a temporary unlock and are hidden only when "Car3" is 1.
            if (PlayerPrefs.GetInt("Car3") == 1)
            {
                Buy3Trail.SetActive(false);
                BuyCar3.SetActive(false);
            }
        }

        else
        {
            if (PlayerPrefs.GetInt("Car3Select") == 0)
                Car3text.text = "Select";
            else
                Car3text.text = "Selected";

            if (PlayerPrefs.GetInt("Car3") == 1)
            {
                Buy3Trail.SetActive(false);
                BuyCar3.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Same rules as FirstCar, applied to the "Car4" keys and the fourth label and buttons.
    /// </summary>
    void ForthCar()
    {
        if (PlayerPrefs.GetInt("Car4") == 0 && PlayerPrefs.GetInt("Car4Temporary") == 0)
        {
            Car4text.text = "Locked";
        }

        else if (PlayerPrefs.GetInt("Car4Select") == 0 || PlayerPrefs.GetInt("Car4Temporary") == 0)
        {
            if (PlayerPrefs.GetInt("Car4Select") == 0)
                Car4text.text = "Select";
            else
                Car4text.text = "Selected";
            // Buttons stay visible for a temporary unlock and are hidden only when "Car4" is 1.
            if (PlayerPrefs.GetInt("Car4") == 1)
            {
                Buy4Trail.SetActive(false);
                BuyCar4.SetActive(false);
            }

        }

        else
        {
            if (PlayerPrefs.GetInt("Car4Select") == 0)
                Car4text.text = "Select";
            else
                Car4text.text = "Selected";

            if (PlayerPrefs.GetInt("Car4") == 1)
            {
                Buy4Trail.SetActive(false);
                BuyCar4.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Refreshes all five upgrade tracks. Each check reads its level from the data handler and
    /// writes only its own index in FullPowerText and UpgradeBtns, so the order does not matter.
    /// </summary>
    void CheckPowerUps()
    {

        CheckGodModePowerups();
        CheckCarFreezePowerups();
        CheckCoinPowerup();
        CheckSpeedDownPowerups();
        CheckSpeedUpPowerups();


    }

    /// <summary>
    /// Derives the god mode display from level L = GetGodMode(). Markers 0 to L-1 are switched on
    /// and the label shows GodModeUpgradeCost[L]. For example, L = 2 turns on markers 0 and 1 and
    /// shows element 2 followed by "Coins" with no space (a cost of 500 shows "500Coins"). Markers
    /// are only activated here, never deactivated.
    /// </summary>
    void CheckGodModePowerups()
    {
        int UpgradeGod = _dataHandler.GetGodMode();
        // Level 0 skips the loop, so this initial text (the cost of the first upgrade) is what
        // remains shown.
        FullPowerText[0].text = GodModeUpgradeCost[0].ToString() + "Coins";
        // When L < 5 the last pass, i = L, leaves cost[L] on the label. Any L above 5 would index
        // past five-element marker and cost arrays.
        for (int i = 1; i <= UpgradeGod; i++)
        {
            UpgradeGodMode[i - 1].SetActive(true);
            // At L = 5 the cost text is skipped, because cost[5] would be out of range for a
            // five-element array; the block below writes the final label instead.
            if (UpgradeGod < 5)
            {
                FullPowerText[0].text = GodModeUpgradeCost[i].ToString() + "Coins";

            }

        }
        // Only an exact level of 5 marks the track as full and disables the button; the click
        // handler refuses upgrades from level 5 upward.
        if (UpgradeGod == 5)
        {
            FullPowerText[0].text = "FULL POWER";
            UpgradeBtns[0].interactable = false;
        }
    }

    /// <summary>
    /// Same derivation as CheckGodModePowerups for the AI freeze level, using index 1 of the label
    /// and button arrays and the AiFreezeUpgradeCost table.
    /// </summary>
    void CheckCarFreezePowerups()
    {
        int UpgradeFreeze = _dataHandler.GetAIFreeze();
        FullPowerText[1].text = AiFreezeUpgradeCost[0].ToString() + "Coins";
        // Turns on freeze markers 0 to L-1; when L < 5 the final pass leaves
        // AiFreezeUpgradeCost[L] on the label.
        for (int i = 1; i <= UpgradeFreeze; i++)
        {
            UpgradeCarFreeze[i - 1].SetActive(true);
            if (UpgradeFreeze < 5)
            {
                FullPowerText[1].text = AiFreezeUpgradeCost[i].ToString() + "Coins";

            }
        }
        // Level 5 shows "FULL POWER" and disables the second upgrade button.
        if (UpgradeFreeze == 5)
        {
            FullPowerText[1].text = "FULL POWER";
            UpgradeBtns[1].interactable = false;
        }
    }
    /// <summary>
    /// Same derivation for the coin power level, using index 2 of the label and button arrays, the
    /// CoinUpgradeCost table and the UpgradeCarDestroy markers.
    /// </summary>
    void CheckCoinPowerup()
    {
        int UpgradeCoin = _dataHandler.GetCoinPower();
        FullPowerText[2].text = CoinUpgradeCost[0].ToString() + "Coins";
        // For example, level 3 turns on markers 0, 1 and 2 and leaves CoinUpgradeCost[3] on the
        // label.
        for (int i = 1; i <= UpgradeCoin; i++)
        {
            UpgradeCarDestroy[i - 1].SetActive(true);
            if (UpgradeCoin < 5)
            {
                FullPowerText[2].text = CoinUpgradeCost[i].ToString() + "Coins";

            }
        }
        if (UpgradeCoin == 5)
        {
            FullPowerText[2].text = "FULL POWER";
            UpgradeBtns[2].interactable = false;
        }

    }
    /// <summary>
    /// Same derivation for the speed-down level, using index 3 of the label and button arrays and
    /// the SpeedDownUpgradeCost table.
    /// </summary>
    void CheckSpeedDownPowerups()
    {
        int UpgradeSpeed = _dataHandler.GetSpeedDown();
        FullPowerText[3].text = SpeedDownUpgradeCost[0].ToString() + "Coins";
        for (int i = 1; i <= UpgradeSpeed; i++)
        {
            // Marker i - 1 stands for level i, so level 1 turns on only the first marker.
            UpgradeSpeedDown[i - 1].SetActive(true);
            if (UpgradeSpeed < 5)
            {
                FullPowerText[3].text = SpeedDownUpgradeCost[i].ToString() + "Coins";

            }
        }
        if (UpgradeSpeed == 5)
        {
            FullPowerText[3].text = "FULL POWER";
            UpgradeBtns[3].interactable = false;
        }

    }

    /// <summary>
    /// Same derivation for the speed-up level, using index 4 of the label and button arrays and the
    /// SpeedUpUpgradeCost table.
    /// </summary>
    void CheckSpeedUpPowerups()
    {
        int Speedup = _dataHandler.GetSpeedUp();
        FullPowerText[4].text = SpeedUpUpgradeCost[0].ToString() + "Coins";
        for (int i = 1; i <= Speedup; i++)
        {
            UpgradeSpeedUp[i - 1].SetActive(true);
            if (Speedup < 5)
            {
                FullPowerText[4].text = SpeedUpUpgradeCost[i].ToString() + "Coins";

            }
        }
        // Level 5 shows "FULL POWER" and disables the fifth upgrade button.
        if (Speedup == 5)
        {
            FullPowerText[4].text = "FULL POWER";
            UpgradeBtns[4].interactable = false;
        }

    }

    /// <summary>
    /// Writes the purchase panel's price text for whichever car flag is set. Every flag writes the
    /// same literal, and when no flag is set the previous text is left unchanged.
    /// </summary>
    void setPrice()
    {


        if (Car1)
        {
            AmountTxt.text = "0.99";
        }
        if (Car2)
        {
            AmountTxt.text = "0.99";
        }
        if (Car3)
        {
            AmountTxt.text = "0.99";
        }
        if (Car4)
        {
            AmountTxt.text = "0.99";
        }
    }
    // Handle events of received from gui items
    public override void OnSelectedEvent(GUIItem pItem)
    {
        // Presses arriving while the inherited mbAnimating flag is true are dropped entirely, with
        // no click sound.
        if (mbAnimating == false)
        {
            // Every accepted press plays the click sound, including presses on items whose names
            // match no case below.
            GameSoundsScript.instance.ButtonClick();
            // Dispatches on the GameObject name of the pressed item, so renaming a button in the
            // scene silently disconnects it from its case.
            switch (pItem.name)
            {
                case "CarsBtn":
                    {
                        CarsPanel.SetActive(true);
                        CoinsPanel.SetActive(false);
                        PowerUpsPanel.SetActive(false);

                        // Records the open tab in the global game state, so the next Start reopens
                        // the shop on the same panel.
                        GameScreenHandler.instance._gameStates = GameStates.ShopCars;

                        break;
                    }
                case "CoinsBtn":
                    {
                        CarsPanel.SetActive(false);
                        CoinsPanel.SetActive(true);
                        PowerUpsPanel.SetActive(false);

                        GameScreenHandler.instance._gameStates = GameStates.ShopCoins;
                        break;
                    }
                case "PowerUpsBtn":
                    {
                        CarsPanel.SetActive(false);
                        CoinsPanel.SetActive(false);
                        PowerUpsPanel.SetActive(true);

                        GameScreenHandler.instance._gameStates = GameStates.ShopPowerUps;
                        break;
                    }
                case "BackBtn":
                    {
                        // Same destinations as the Escape handling in Update. If _shopBack is
                        // neither value, the button only plays the click.
                        if (GameScreenHandler.instance._shopBack == ShopPath.MainMenu)
                        {
                            RemoveGUIItemManager("ShopPageIOS", "MainMenu", _ScreenManager, 0, true, 0);
                            GameScreenHandler.instance._gameStates = GameStates.MainMenu;
                        }
                        else if (GameScreenHandler.instance._shopBack == ShopPath.GameOverShop)
                        {
                            RemoveGUIItemManager("ShopPageIOS", "GameOverScreen", _ScreenManager, 0, true, 0);
                            GameScreenHandler.instance._gameStates = GameStates.GameOver;
                        }
                        break;
                    }
                case "VdeoAdBtn":
                    {
                        // Request id "1" of Show_Video_Ads is the plain coin reward; InAppPurchase
                        // adds 10 coins when it comes back with status "true".
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", InAppPurchase);
                        break;
                    }
                case "Coin1":
                    {
                        // Coin packs go out as consumable purchases with ids "1" to "6". No coins
                        // are added here; InAppPurchase credits them only on a "true" status.
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", InAppPurchase);
                        break;
                    }
                case "Coin2":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", InAppPurchase);
                        break;
                    }
                case "Coin3":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", InAppPurchase);
                        break;
                    }
                case "Coin4":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", InAppPurchase);
                        break;
                    }
                case "Coin5":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", InAppPurchase);
                        break;
                    }
                case "Coin6":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "6", InAppPurchase);
                        break;
                    }
                // God mode upgrade, priced by current level L: 0→100, 1→300, 2→500, 3→1000, 4→1500
                // coins. For example, at level 2 with 600 coins it charges 500, leaving 100, and
                // raises the level to 3. The price table here is literal and separate from
                // GodModeUpgradeCost.
                case "UpgradeBtn1":
                    {
                        if (_dataHandler.GetGodMode() < 5)
                        {
                            // Each branch re-reads the level and the coins from the data handler.
                            // Only one branch can match, because each tests a different level.
                            if (_dataHandler.GetGodMode() == 0 && _dataHandler.GetTotalCoins() >= 100)
                            {
                                // Coins are deducted before the level is raised, then the labels
                                // are refreshed and PlayerPowerUpHandler is notified of the new
                                // level.
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 100);
                                _dataHandler.SetGodMode(_dataHandler.GetGodMode() + 1);
                                CheckGodModePowerups();

                                PlayerPowerUpHandler.instance.GodModeUpgrade();
                            }
                            else if (_dataHandler.GetGodMode() == 1 && _dataHandler.GetTotalCoins() >= 300)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 300);
                                _dataHandler.SetGodMode(_dataHandler.GetGodMode() + 1);
                                CheckGodModePowerups();

                                PlayerPowerUpHandler.instance.GodModeUpgrade();
                            }
                            else if (_dataHandler.GetGodMode() == 2 && _dataHandler.GetTotalCoins() >= 500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 500);
                                _dataHandler.SetGodMode(_dataHandler.GetGodMode() + 1);
                                CheckGodModePowerups();

                                PlayerPowerUpHandler.instance.GodModeUpgrade();
                            }
                            else if (_dataHandler.GetGodMode() == 3 && _dataHandler.GetTotalCoins() >= 1000)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1000);
                                _dataHandler.SetGodMode(_dataHandler.GetGodMode() + 1);
                                CheckGodModePowerups();

                                PlayerPowerUpHandler.instance.GodModeUpgrade();
                            }
                            else if (_dataHandler.GetGodMode() == 4 && _dataHandler.GetTotalCoins() >= 1500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1500);
                                _dataHandler.SetGodMode(_dataHandler.GetGodMode() + 1);
                                CheckGodModePowerups();

                                PlayerPowerUpHandler.instance.GodModeUpgrade();
                            }
                            else
                            {
                                // Reached when the level is 0 to 4 but coins are short, or when
                                // the level is below 0 and matches no branch; the player is shown
                                // the not-enough-coins prefab.
                                Instantiate(NotEnoughCoinsPanel);
                            }
                        }
                        else
                        {
                            Debug.Log("Full power");
                        }

                        // Refreshed on every path, including failures, so the label always matches
                        // the stored total.
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }
                // AI freeze upgrade with the same literal price ladder (100, 300, 500, 1000,
                // 1500); success notifies PlayerPowerUpHandler.AiFreezerIncrease.
                case "UpgradeBtn2":
                    {
                        if (_dataHandler.GetAIFreeze() < 5)
                        {
                            // For example, level 0 with 250 coins charges 100, leaving 150, and
                            // moves to level 1.
                            if (_dataHandler.GetAIFreeze() == 0 && _dataHandler.GetTotalCoins() >= 100)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 100);
                                _dataHandler.SetAIFreeze(_dataHandler.GetAIFreeze() + 1);
                                CheckCarFreezePowerups();

                                PlayerPowerUpHandler.instance.AiFreezerIncrease();
                            }
                            else if (_dataHandler.GetAIFreeze() == 1 && _dataHandler.GetTotalCoins() >= 300)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 300);
                                _dataHandler.SetAIFreeze(_dataHandler.GetAIFreeze() + 1);
                                CheckCarFreezePowerups();

                                PlayerPowerUpHandler.instance.AiFreezerIncrease();
                            }
                            else if (_dataHandler.GetAIFreeze() == 2 && _dataHandler.GetTotalCoins() >= 500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 500);
                                _dataHandler.SetAIFreeze(_dataHandler.GetAIFreeze() + 1);
                                CheckCarFreezePowerups();

                                PlayerPowerUpHandler.instance.AiFreezerIncrease();
                            }
                            else if (_dataHandler.GetAIFreeze() == 3 && _dataHandler.GetTotalCoins() >= 1000)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1000);
                                _dataHandler.SetAIFreeze(_dataHandler.GetAIFreeze() + 1);
                                CheckCarFreezePowerups();

                                PlayerPowerUpHandler.instance.AiFreezerIncrease();
                            }
                            else if (_dataHandler.GetAIFreeze() == 4 && _dataHandler.GetTotalCoins() >= 1500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1500);
                                _dataHandler.SetAIFreeze(_dataHandler.GetAIFreeze() + 1);
                                CheckCarFreezePowerups();

                                PlayerPowerUpHandler.instance.AiFreezerIncrease();
                            }
                            else
                            {
                                // Short on coins, so the not-enough-coins prefab is spawned and
                                // nothing is charged.
                                Instantiate(NotEnoughCoinsPanel);
                            }
                        }
                        else
                        {
                            Debug.Log("FullPower");
                        }

                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }
                // Coin power upgrade with the same price ladder; success calls
                // PlayerPowerUpHandler.CoinPower and refreshes the coin track labels.
                case "UpgradeBtn3":
                    {
                        if (_dataHandler.GetCoinPower() < 5)
                        {
                            // For example, level 4 with 1500 coins charges exactly 1500, since the
                            // test is >=, leaving 0 and reaching the full level 5.
                            if (_dataHandler.GetCoinPower() == 0 && _dataHandler.GetTotalCoins() >= 100)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 100);
                                _dataHandler.SetCoinPower(_dataHandler.GetCoinPower() + 1);
                                CheckCoinPowerup();

                                PlayerPowerUpHandler.instance.CoinPower();
                            }
                            else if (_dataHandler.GetCoinPower() == 1 && _dataHandler.GetTotalCoins() >= 300)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 300);
                                _dataHandler.SetCoinPower(_dataHandler.GetCoinPower() + 1);
                                CheckCoinPowerup();

                                PlayerPowerUpHandler.instance.CoinPower();
                            }
                            else if (_dataHandler.GetCoinPower() == 2 && _dataHandler.GetTotalCoins() >= 500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 500);
                                _dataHandler.SetCoinPower(_dataHandler.GetCoinPower() + 1);
                                CheckCoinPowerup();

                                PlayerPowerUpHandler.instance.CoinPower();
                            }
                            else if (_dataHandler.GetCoinPower() == 3 && _dataHandler.GetTotalCoins() >= 1000)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1000);
                                _dataHandler.SetCoinPower(_dataHandler.GetCoinPower() + 1);
                                CheckCoinPowerup();

                                PlayerPowerUpHandler.instance.CoinPower();
                            }
                            else if (_dataHandler.GetCoinPower() == 4 && _dataHandler.GetTotalCoins() >= 1500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1500);
                                _dataHandler.SetCoinPower(_dataHandler.GetCoinPower() + 1);
                                CheckCoinPowerup();

                                PlayerPowerUpHandler.instance.CoinPower();
                            }
                            else
                            {
                                // Short on coins, so the not-enough-coins prefab is spawned and
                                // nothing is charged.
                                Instantiate(NotEnoughCoinsPanel);
                            }
                        }
                        else
                        {
                            Debug.Log("FullPower");
                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }
                // Speed-down upgrade with the same price ladder; success calls
                // PlayerPowerUpHandler.SpeedDownIncrease.
                case "UpgradeBtn4":
                    {
                        if (_dataHandler.GetSpeedDown() < 5)
                        {
                            if (_dataHandler.GetSpeedDown() == 0 && _dataHandler.GetTotalCoins() >= 100)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 100);
                                _dataHandler.SetSpeedDown(_dataHandler.GetSpeedDown() + 1);
                                CheckSpeedDownPowerups();

                                PlayerPowerUpHandler.instance.SpeedDownIncrease();
                            }
                            else if (_dataHandler.GetSpeedDown() == 1 && _dataHandler.GetTotalCoins() >= 300)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 300);
                                _dataHandler.SetSpeedDown(_dataHandler.GetSpeedDown() + 1);
                                CheckSpeedDownPowerups();

                                PlayerPowerUpHandler.instance.SpeedDownIncrease();
                            }
                            else if (_dataHandler.GetSpeedDown() == 2 && _dataHandler.GetTotalCoins() >= 500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 500);
                                _dataHandler.SetSpeedDown(_dataHandler.GetSpeedDown() + 1);
                                CheckSpeedDownPowerups();

                                PlayerPowerUpHandler.instance.SpeedDownIncrease();
                            }
                            else if (_dataHandler.GetSpeedDown() == 3 && _dataHandler.GetTotalCoins() >= 1000)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1000);
                                _dataHandler.SetSpeedDown(_dataHandler.GetSpeedDown() + 1);
                                CheckSpeedDownPowerups();

                                PlayerPowerUpHandler.instance.SpeedDownIncrease();
                            }
                            else if (_dataHandler.GetSpeedDown() == 4 && _dataHandler.GetTotalCoins() >= 1500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1500);
                                _dataHandler.SetSpeedDown(_dataHandler.GetSpeedDown() + 1);
                                CheckSpeedDownPowerups();

                                PlayerPowerUpHandler.instance.SpeedDownIncrease();
                            }
                            else
                            {
                                // Short on coins, so the not-enough-coins prefab is spawned and
                                // nothing is charged.
                                Instantiate(NotEnoughCoinsPanel);
                            }
                        }
                        else
                        {
                            Debug.Log("FullPower");
                        }

                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }
                // Speed-up upgrade with the same price ladder; success calls
                // PlayerPowerUpHandler.SpeedUpIncrease.
                case "UpgradeBtn5":
                    {
                        if (_dataHandler.GetSpeedUp() < 5)
                        {
                            if (_dataHandler.GetSpeedUp() == 0 && _dataHandler.GetTotalCoins() >= 100)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 100);
                                _dataHandler.SetSpeedUp(_dataHandler.GetSpeedUp() + 1);
                                CheckSpeedUpPowerups();

                                PlayerPowerUpHandler.instance.SpeedUpIncrease();
                            }
                            else if (_dataHandler.GetSpeedUp() == 1 && _dataHandler.GetTotalCoins() >= 300)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 300);
                                _dataHandler.SetSpeedUp(_dataHandler.GetSpeedUp() + 1);
                                CheckSpeedUpPowerups();

                                PlayerPowerUpHandler.instance.SpeedUpIncrease();
                            }
                            else if (_dataHandler.GetSpeedUp() == 2 && _dataHandler.GetTotalCoins() >= 500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 500);
                                _dataHandler.SetSpeedUp(_dataHandler.GetSpeedUp() + 1);
                                CheckSpeedUpPowerups();

                                PlayerPowerUpHandler.instance.SpeedUpIncrease();
                            }
                            else if (_dataHandler.GetSpeedUp() == 3 && _dataHandler.GetTotalCoins() >= 1000)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1000);
                                _dataHandler.SetSpeedUp(_dataHandler.GetSpeedUp() + 1);
                                CheckSpeedUpPowerups();

                                PlayerPowerUpHandler.instance.SpeedUpIncrease();
                            }
                            else if (_dataHandler.GetSpeedUp() == 4 && _dataHandler.GetTotalCoins() >= 1500)
                            {
                                _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 1500);
                                _dataHandler.SetSpeedUp(_dataHandler.GetSpeedUp() + 1);
                                CheckSpeedUpPowerups();

                                PlayerPowerUpHandler.instance.SpeedUpIncrease();
                            }
                            else
                            {
                                // Short on coins, so the not-enough-coins prefab is spawned and
                                // nothing is charged.
                                Instantiate(NotEnoughCoinsPanel);
                            }

                        }
                        else
                        {
                            Debug.Log("FullPower");
                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }
                // Toggles Car0Select and clears the four extra selection keys. The labels written
                // here are immediately overwritten by CheckCars below, and Car0text is then
                // decided by DefaultCar's test, not by Car0Select.
                case "Car0":
                    {
                        if (PlayerPrefs.GetInt("Car0Select") == 0)
                        {
                            PlayerPrefs.SetInt("Car0Select", 1);
                            PlayerPrefs.SetInt("Car1Select", 0);
                            PlayerPrefs.SetInt("Car2Select", 0);
                            PlayerPrefs.SetInt("Car3Select", 0);
                            PlayerPrefs.SetInt("Car4Select", 0);

                            Car0text.text = "Selected";

                            // Only permanently owned cars are relabelled here; temporarily
                            // unlocked ones get their label from CheckCars.
                            if (PlayerPrefs.GetInt("Car1") == 1)
                                Car1text.text = "Select";
                            if (PlayerPrefs.GetInt("Car2") == 1)
                                Car2text.text = "Select";
                            if (PlayerPrefs.GetInt("Car3") == 1)
                                Car3text.text = "Select";
                            if (PlayerPrefs.GetInt("Car4") == 1)
                                Car4text.text = "Select";
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Car0Select", 0);
                            Car0text.text = "Select";
                        }
                        CheckCars();
                        // Looks the player car body up by a fixed scene path twice: once for the
                        // null test, then again to call ChangeMaterial.ChangeCar. If that object
                        // is missing, the call is skipped; if the object exists without a
                        // ChangeMaterial component, GetComponent returns null and the call throws.
                        if (GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody") != null)
                        {
                            GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody").GetComponent<ChangeMaterial>().ChangeCar();
                        }
                        Debug.Log("Car 0");
                        break;
                    }
                // Car 1: a locked car opens the purchase panel tagged with the Car1 flag; an owned
                // or temporarily unlocked car toggles its selection.
                case "Car1":
                    {

                        // Locked means both keys are 0, which is also the result when the keys
                        // were never written.
                        if (PlayerPrefs.GetInt("Car1") == 0 && PlayerPrefs.GetInt("Car1Temporary") == 0)
                        {

                            Car1 = true;
                            // Sets the price text before the panel is shown.
                            setPrice();
                            CarPurchasePanel.SetActive(true);
                        }

                        else if (PlayerPrefs.GetInt("Car1") == 1 || PlayerPrefs.GetInt("Car1Temporary") == 1)
                        {

                            Debug.Log("Car 1 Select " + PlayerPrefs.GetInt("Car1Select"));
                            // Selecting car 1 clears Car2Select to Car4Select but leaves
                            // Car0Select unchanged; pressing a selected car deselects it.
                            if (PlayerPrefs.GetInt("Car1Select") == 0)
                            {
                                PlayerPrefs.SetInt("Car1Select", 1);
                                PlayerPrefs.SetInt("Car2Select", 0);
                                PlayerPrefs.SetInt("Car3Select", 0);
                                PlayerPrefs.SetInt("Car4Select", 0);

                                Car1text.text = "Selected";
                                Car0text.text = "Select";

                                if (PlayerPrefs.GetInt("Car2") == 1)
                                    Car2text.text = "Select";
                                if (PlayerPrefs.GetInt("Car3") == 1)
                                    Car3text.text = "Select";
                                if (PlayerPrefs.GetInt("Car4") == 1)
                                    Car4text.text = "Select";
                            }
                            else
                            {
                                PlayerPrefs.SetInt("Car1Select", 0);
                                Car1text.text = "Select";
                            }
                        }
                        else
                        {
                            // Reached only when neither key is 0 or 1 in the combinations tested
                            // above, for example "Car1" holding 2 while "Car1Temporary" is not 1.
                            Instantiate(NotEnoughCoinsPanel);
                        }
                        // Recomputes every car label from PlayerPrefs, so the hand-written labels
                        // above matter only until this call.
                        CheckCars();
                        if (GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody") != null)
                        {
                            GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody").GetComponent<ChangeMaterial>().ChangeCar();


                        }


                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();

                        break;
                    }

                // Car 2: the same flow as Car 1. Selecting it also clears Car1Select.
                case "Car2":
                    {
                        // Locked means neither the permanent nor the temporary key is set; the
                        // panel opens tagged with the Car2 flag.
                        if (PlayerPrefs.GetInt("Car2") == 0 && PlayerPrefs.GetInt("Car2Temporary") == 0)
                        {
                            Car2 = true;
                            setPrice();
                            CarPurchasePanel.SetActive(true);
                        }
                        else if (PlayerPrefs.GetInt("Car2") == 1 || PlayerPrefs.GetInt("Car2Temporary") == 1)
                        {
                            if (PlayerPrefs.GetInt("Car2Select") == 0)
                            {
                                PlayerPrefs.SetInt("Car1Select", 0);
                                PlayerPrefs.SetInt("Car2Select", 1);
                                PlayerPrefs.SetInt("Car3Select", 0);
                                PlayerPrefs.SetInt("Car4Select", 0);

                                if (PlayerPrefs.GetInt("Car1") == 1)
                                    Car1text.text = "Select";
                                Car2text.text = "Selected";

                                if (PlayerPrefs.GetInt("Car3") == 1)
                                    Car3text.text = "Select";
                                if (PlayerPrefs.GetInt("Car4") == 1)
                                    Car4text.text = "Select";
                            }
                            else
                            {
                                PlayerPrefs.SetInt("Car2Select", 0);
                                Car2text.text = "Select";
                            }
                        }
                        else
                        {
                            Instantiate(NotEnoughCoinsPanel);
                        }
                        // Labels are recomputed, then the player car body, if present, is told to
                        // change.
                        CheckCars();
                        if (GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody") != null)
                        {
                            GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody").GetComponent<ChangeMaterial>().ChangeCar();


                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;
                    }

                // Car 3: the same flow as Car 1; selecting it clears Car1Select, Car2Select and
                // Car4Select.
                case "Car3":
                    {
                        if (PlayerPrefs.GetInt("Car3") == 0 && PlayerPrefs.GetInt("Car3Temporary") == 0)
                        {
                            Car3 = true;
                            setPrice();
                            CarPurchasePanel.SetActive(true);
                        }
                        else if (PlayerPrefs.GetInt("Car3") == 1 || PlayerPrefs.GetInt("Car3Temporary") == 1)
                        {
                            if (PlayerPrefs.GetInt("Car3Select") == 0)
                            {
                                PlayerPrefs.SetInt("Car1Select", 0);
                                PlayerPrefs.SetInt("Car2Select", 0);
                                PlayerPrefs.SetInt("Car3Select", 1);
                                PlayerPrefs.SetInt("Car4Select", 0);

                                if (PlayerPrefs.GetInt("Car1") == 1)
                                    Car1text.text = "Select";
                                if (PlayerPrefs.GetInt("Car2") == 1)
                                    Car2text.text = "Select";
                                Car3text.text = "Selected";
                                if (PlayerPrefs.GetInt("Car4") == 1)
                                    Car4text.text = "Select";
                            }
                            else
                            {
                                PlayerPrefs.SetInt("Car3Select", 0);
                                Car3text.text = "Select";
                            }
                        }
                        else
                        {
                            Instantiate(NotEnoughCoinsPanel);
                        }

                        // Labels are recomputed, then the player car body, if present, is told to
                        // change.
                        CheckCars();
                        if (GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody") != null)
                        {
                            GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody").GetComponent<ChangeMaterial>().ChangeCar();


                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;

                    }
                // Car 4: the same flow as Car 1; selecting it clears Car1Select to Car3Select.
                case "Car4":
                    {
                        if (PlayerPrefs.GetInt("Car4") == 0 && PlayerPrefs.GetInt("Car4Temporary") == 0)
                        {
                            Car4 = true;
                            setPrice();
                            CarPurchasePanel.SetActive(true);
                        }
                        else if (PlayerPrefs.GetInt("Car4") == 1 || PlayerPrefs.GetInt("Car4Temporary") == 1)
                        {
                            if (PlayerPrefs.GetInt("Car4Select") == 0)
                            {
                                PlayerPrefs.SetInt("Car1Select", 0);
                                PlayerPrefs.SetInt("Car2Select", 0);
                                PlayerPrefs.SetInt("Car3Select", 0);
                                PlayerPrefs.SetInt("Car4Select", 1);

                                if (PlayerPrefs.GetInt("Car1") == 1)
                                    Car1text.text = "Select";
                                if (PlayerPrefs.GetInt("Car2") == 1)
                                    Car2text.text = "Select";
                                if (PlayerPrefs.GetInt("Car3") == 1)
                                    Car3text.text = "Select";
                                Car4text.text = "Selected";
                            }
                            else
                            {
                                PlayerPrefs.SetInt("Car4Select", 0);
                                Car4text.text = "Select";
                            }
                        }
                        else
                        {
                            Instantiate(NotEnoughCoinsPanel);
                        }
                        // Labels are recomputed, then the player car body, if present, is told to
                        // change.
                        CheckCars();
                        if (GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody") != null)
                        {
                            GameObject.Find("Car/Player_Car/mini cooper new/MiniCooperBody").GetComponent<ChangeMaterial>().ChangeCar();


                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;

                    }

                // Direct buy buttons request a permanent non-consumable purchase. The car ids "1"
                // to "4" match the cases InAppPurchase handles for that request type.
                case "BuyCar1":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchase);
                        break;
                    }
                case "BuyCar2":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", InAppPurchase);
                        break;
                    }
                case "BuyCar3":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", InAppPurchase);
                        break;
                    }
                case "BuyCar4":
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "4", InAppPurchase);
                        break;
                    }
                // Buys the car the open purchase panel was tagged with. The else-if chain means
                // only the lowest-numbered set flag is requested, and with no flag set nothing is
                // sent.
                case "PurchaseButton":
                    {
						
                        if (Car1)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchase);
                        }
                        else if (Car2)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", InAppPurchase);
                        }
                        else if (Car3)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", InAppPurchase);
                        }
                        else if (Car4)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "4", InAppPurchase);
                        }
                        break;

                    }
                case "CloseCarPurchasePanel":
                    {
                        // Same reset as the Escape path in Update: the panel is hidden and every
                        // car flag is cleared.
                        CarPurchasePanel.SetActive(false);
                        Car1 = false; Car2 = false; Car3 = false; Car4 = false;
                        break;
                    }

                // Unlocks the tagged car temporarily for a flat 150 coins. For example, with the
                // Car2 flag set and 200 coins, 150 is charged, leaving 50, and "Car2Temporary"
                // becomes 1. With no flag set, or with fewer than 150 coins, the not-enough-coins
                // prefab appears instead.
                case "VirtualMoney":
                    {
                        if (Car1 && _dataHandler.GetTotalCoins() >= 150)
                        {
                            _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 150);
                            // Only the temporary key is written, so the buy buttons stay visible
                            // and the car can still be bought permanently.
                            PlayerPrefs.SetInt("Car1Temporary", 1);
                            Car1 = false;
                            CarPurchasePanel.SetActive(false);
                        }
                        else if (Car2 && _dataHandler.GetTotalCoins() >= 150)
                        {
                            _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 150);
                            PlayerPrefs.SetInt("Car2Temporary", 1);
                            Car2 = false;
                            CarPurchasePanel.SetActive(false);
                        }
                        else if (Car3 && _dataHandler.GetTotalCoins() >= 150)
                        {
                            _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 150);
                            PlayerPrefs.SetInt("Car3Temporary", 1);
                            Car3 = false;
                            CarPurchasePanel.SetActive(false);
                        }
                        else if (Car4 && _dataHandler.GetTotalCoins() >= 150)
                        {
                            _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() - 150);
                            PlayerPrefs.SetInt("Car4Temporary", 1);
                            Car4 = false;
                            CarPurchasePanel.SetActive(false);
                        }
                        else
                        {
                            Instantiate(NotEnoughCoinsPanel);
                        }
                        // Recomputes labels so the unlocked car switches from "Locked" to
                        // "Select".
                        CheckCars();
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                        break;

                    }
                // Requests a rewarded video for the tagged car, using ad ids "2" to "5" for cars 1
                // to 4; InAppPurchase maps them back. The separate ifs send one request per set
                // flag, unlike the else-if chain in PurchaseButton.
                case "VideoAdd":
                    {
                        if (Car1)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "2", InAppPurchase);

                        }
                        if (Car2)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "3", InAppPurchase);

                        }
                        if (Car3)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "4", InAppPurchase);

                        }
                        if (Car4)
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "5", InAppPurchase);

                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Callback handed to every SendRequest in this class. It receives the request type, the id
    /// that was sent and a status string, and grants rewards only when the status is exactly
    /// "true"; any other status ends with nothing changed beyond the log line.
    /// </summary>
    public void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Debug.Log("InAppPurchase().....Data Received..." + receivedStatus);
        switch (reqType)
        {

            // Consumable coin packs: ids "1" to "6" add 100, 220, 700, 1500, 3200 and 10000 coins.
            // An unknown id adds nothing, but the label is still refreshed.
            case eEXTERNAL_REQ_TYPE.InAppConsumable:
                {
                    if (receivedStatus == "true")
                    {
                        switch (requestedId)
                        {
                            case "1":
                                {
                                    // Read-modify-write through the data handler, the same pattern
                                    // every coin change in this class uses.
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 100);
                                    break;


                                }
                            case "2":
                                {
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 220);
                                    break;


                                }
                            case "3":
                                {
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 700);
                                    break;


                                }
                            case "4":
                                {
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 1500);
                                    break;


                                }
                            case "5":
                                {
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 3200);
                                    break;

                                }
                            case "6":
                                {
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 10000);
                                    break;

                                }

                        }
                        _CoinsText.text = _dataHandler.GetTotalCoins().ToString();




                    }

                    break;
                }


            // Video rewards: id "1" adds 10 coins, and ids "2" to "5" temporarily unlock cars 1 to
            // 4 and close the purchase panel.
            case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
                {
                    if (receivedStatus == "true")
                    {

                        switch (requestedId)
                        {
                            case "1":
                                {
                                    // Only this case refreshes the coin label, because the car
                                    // cases change no coins.
                                    _dataHandler.SetTotalCoins(_dataHandler.GetTotalCoins() + 10);
                                    _CoinsText.text = _dataHandler.GetTotalCoins().ToString();
                                    break;

                                }
                            case "2":
                                {
                                    // Writes the same key the 150-coin path in VirtualMoney
                                    // writes, so both unlock routes leave identical stored state.
                                    PlayerPrefs.SetInt("Car1Temporary", 1);
                                    Car1 = false;
                                    CarPurchasePanel.SetActive(false);
                                    break;
                                }
                            case "3":
                                {
                                    PlayerPrefs.SetInt("Car2Temporary", 1);
                                    Car2 = false;
                                    CarPurchasePanel.SetActive(false);
                                    break;
                                }
                            case "4":
                                {
                                    PlayerPrefs.SetInt("Car3Temporary", 1);
                                    Car3 = false;
                                    CarPurchasePanel.SetActive(false);
                                    break;
                                }
                            case "5":
                                {    
                                    PlayerPrefs.SetInt("Car4Temporary", 1);
                                    Car4 = false;
                                    CarPurchasePanel.SetActive(false);
                                    break;

                                }

                        }
                        // Runs for any successful video result, so an unlocked car's label changes
                        // from "Locked" right away.
                        CheckCars();
                    }
                    break;
                }

            // Permanent car purchases: ids "1" to "4" set "CarN" to 1, clear the panel flag, close
            // the panel and hide the car's buy button. The CheckCars call below then hides the
            // matching trail button as well.
            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                {
                    if (receivedStatus == "true")
                    {
                        switch (requestedId)
                        {
                            case "1":
                                {
                                    // The permanent key is what FirstCar to ForthCar test to hide
                                    // the buy buttons, and what the Car buttons accept as
                                    // ownership.
                                    PlayerPrefs.SetInt("Car1", 1);

                                    Car1text.text = "Select";
                                    Car1 = false;
                                    CarPurchasePanel.SetActive(false);
                                    BuyCar1.SetActive(false);
                                    break;

                                }
                            case "2":
                                {                                    
                                    PlayerPrefs.SetInt("Car2", 1);

                                    Car2text.text = "Select";
                                    Car2 = false;
                                    CarPurchasePanel.SetActive(false);
                                    BuyCar2.SetActive(false);
                                    break;
                                }
                            case "3":
                                {

                                    PlayerPrefs.SetInt("Car3", 1);

                                    Car3text.text = "Select";
                                    Car3 = false;
                                    CarPurchasePanel.SetActive(false);
                                    BuyCar3.SetActive(false);
                                    break;
                                }
                            case "4":
                                {

                                    PlayerPrefs.SetInt("Car4", 1);

                                    Car4text.text = "Select";
                                    Car4 = false;
                                    CarPurchasePanel.SetActive(false);
                                    BuyCar4.SetActive(false);
                                    break;
                                }
                            // Id "5" is accepted but changes nothing; only the label refresh below
                            // runs.
                            case "5":
                                {
                                    break;
                                }

                        }
                        // Recomputes every car label after a successful purchase, overriding the
                        // "Select" text written in the case above if that car is currently
                        // selected.
                        CheckCars();
                    }

                    break;
                }


            // Any request type without a case here is only logged, and the status is ignored.
            default:
                {
                    Debug.Log("InAppPurchase()....Invalid received Data");
                    break;
                }
        }
    }
}
