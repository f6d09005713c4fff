/*
 * Checks launch, the main menu and its panels by clicking named objects through Player. It then
 * asserts on what is shown, texts, PlayerPrefs, audio volumes and the NativeBridge request log.
 * Each case begins with Play.Launch or Play.ToMenu, seeds PlayerPrefs or coins, and steps time
 * with Player.Wait or Runtime.Step. NativeBridge.Paid decides whether purchases go through, and
 * the tail of the log or a filtered copy shows what was sent to the native side.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Launch, the menu, settings, shop, help, achievements and ad pacing, as a player clicks them.</summary>
public class ScreenTests
{
    /// <summary>
    /// Audio source on the object at a scene path, used to read sound and music volumes and the
    /// current clip.
    /// </summary>
    static AudioSource Source(string path) { return GameObject.Find(path).GetComponent<AudioSource>(); }

    [Fact]
    public void LaunchStartsTheNativeSideAndOpensTheGame()
    {
        Play.Launch();
        // Prefs are set right after launch, before the first step. On that step the temporary flag
        // is cleared for Car1, which is not owned, and kept for Car2, which is.
        PlayerPrefs.SetInt("Car1Temporary", 1);
        PlayerPrefs.SetInt("Car2", 1);
        PlayerPrefs.SetInt("Car2Temporary", 1);
        Runtime.Step();
        // The first frame sends exactly these three requests, in this order.
        Assert.Equal(new[] { "InitExternalSDK", "BackGroundFullAds Deactivate", "Hide_Banner_Ads" }, NativeBridge.Requests);
        Assert.Equal(0, PlayerPrefs.GetInt("Car1Temporary"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car2Temporary"));
        ExternalInterfaceHandler external = ExternalInterfaceHandler.Instance;
        // Scene 0 is still loaded at 2.9 s and scene 1 by 3.1 s. Requests 3 to 5 are then the
        // initialise request and the two launch analytics events.
        Player.Wait(2.9f);
        Assert.Equal(0, Runtime.LoadedScene);
        Player.Wait(0.2f);
        Assert.Equal(1, Runtime.LoadedScene);
        Assert.Equal(new[] { "Initialize", "GoogleAnalyticsEvent Session_FirstGameLaunch_Success", "GoogleAnalyticsEvent Session_GameLaunch_Success" }, NativeBridge.Requests.GetRange(3, 3));
        // The external interface handler is the same instance after the scene change.
        Assert.True(external == ExternalInterfaceHandler.Instance && external != null);

        // Loading scene 0 again and waiting past 3 s sends the general launch event a second time,
        // while the first-launch event is still sent only once.
        Runtime.LoadScene(0);
        Player.Wait(3.1f);
        Assert.Equal(1, Play.Sent("GoogleAnalyticsEvent Session_FirstGameLaunch"));
        Assert.Equal(2, Play.Sent("GoogleAnalyticsEvent Session_GameLaunch"));
        Play.NoErrors();
    }

    [Fact]
    public void TheMainMenuShowsTheSavedBestsAndRoutesItsButtons()
    {
        Play.Launch();
        // GameSound 1 mutes game sounds: their volume is 0 while music stays at 1. BestTime 3725
        // is shown as hours:minutes:seconds, since 3725 = 3600 + 2*60 + 5 gives 1:2:5.
        PlayerPrefs.SetInt("GameSound", 1);
        PlayerPrefs.SetInt("HighScore", 9600);
        PlayerPrefs.SetInt("BestTime", 3725);
        Player.Wait(3.1f);
        // Clicking Play at 3.1 s leaves the main menu shown and opens no loading screen.
        Player.Click("PlayButton");
        Assert.True(Play.Shown("MainMenu") && !Play.Shown("LoadingScreen"));
        Player.Wait(0.3f);
        Assert.Equal("50", Play.Text("TotalCoins"));
        Assert.Equal("BEST SCORE  9600", Play.Text("BestScore"));
        Assert.Equal("BEST TIME  1:2:5", Play.Text("BestTimer"));
        Assert.Equal(0f, Source("Sound/GameSounds").volume);
        Assert.Equal(1f, Source("Sound/BGMusic").volume);
        Assert.Equal("MenuMusic", Source("Sound/BGMusic").clip.name);
        Assert.True(GameObject.Find("MenuCar").GetComponent<AnimationWithCurves>().enabled);

        Player.Click("LeaderBoardButton");
        Player.Click("Acheivement");
        Assert.Equal(new[] { "Show_Score", "Show_Achievement" }, NativeBridge.Requests.GetRange(NativeBridge.Requests.Count - 2, 2));
        // Escape on the main menu sends ApplicationQuit last and flags a quit request. Loading
        // scene 1 afterwards still shows 50 coins.
        Assert.False(Runtime.QuitRequested);
        Player.Escape();
        Assert.Equal("ApplicationQuit", NativeBridge.Requests[NativeBridge.Requests.Count - 1]);
        Assert.True(Runtime.QuitRequested);

        Runtime.LoadScene(1);
        Player.Wait(0.3f);
        Assert.Equal("50", Play.Text("TotalCoins"));
        Play.NoErrors();
    }

    [Fact]
    public void SettingsSaveSoundAndMusicAndGoBackInBothBuilds()
    {
        Play.ToMenu();
        Player.Wait(0.3f);
        Play.Open("SettingsButton");
        Assert.Equal(GameStates.Settings, GameScreenHandler.instance._gameStates);
        // This build's settings panel shows the opt-out button in its on state.
        Assert.True(Play.Shown("SettingPanel") && Play.Shown("OptOutOn") && !Play.Shown("OptOutOff"));
        // SoundOn and MusicOn act as mute buttons: afterwards GameSound is saved as 1, both
        // volumes are 0, and the off buttons are shown. SoundOff then brings game sounds back to
        // 1.
        Player.Click("SoundOn");
        Player.Click("MusicOn");
        Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
        Assert.Equal(0f, Source("Sound/GameSounds").volume);
        Assert.Equal(0f, Source("Sound/BGMusic").volume);
        Assert.True(Play.Shown("SoundOff") && !Play.Shown("SoundOn") && Play.Shown("MusicOff"));
        // OptOutOn sets the handler's mic flag and swaps in the OptOutOff button.
        Player.Click("OptOutOn");
        Assert.True(ExternalInterfaceHandler.Instance.IsMicOn);
        Assert.True(Play.Shown("OptOutOff") && !Play.Shown("OptOutOn"));
        Player.Click("SoundOff");
        Assert.Equal(1f, Source("Sound/GameSounds").volume);

        // Console output is captured around the privacy policy click, which writes an OpenURL
        // line. The finally block restores the console even if the click throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Player.Click("PrivacyPolicy"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL http://studio.example/privacy-policy/", output.ToString());

        Player.Click("BackButton");
        Player.Wait(0.3f);
        Assert.True(Play.Shown("MainMenu") && !Play.Shown("SettingPanel"));

        // With the build type set to Free, settings opens the normal panel with no opt-out buttons
        // and still shows music off. Escape returns to the main menu and its state.
        ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.Free;
        Play.Open("SettingsButton");
        Assert.True(Play.Shown("SettingPanelNormal") && !Play.Shown("OptOutOn") && !Play.Shown("OptOutOff"));
        Assert.True(Play.Shown("MusicOff"));
        Player.Escape();
        Player.Wait(0.3f);
        Assert.True(Play.Shown("MainMenu") && !Play.Shown("SettingPanelNormal"));
        Assert.Equal(GameStates.MainMenu, GameScreenHandler.instance._gameStates);
        Play.NoErrors();
    }

    [Fact]
    public void TheShopSellsCoinsAndCarsAndGoesBackToTheMenu()
    {
        Play.ToMenu();
        Player.Wait(0.3f);
        Play.Open("CoinShop");
        Assert.True(Play.Shown("CoinsPanel") && !Play.Shown("CarsPanel"));
        // Without payment, Coin1 sends the consumable request but coins stay at 50. With Paid on,
        // Coin3 brings them to 750, and the video ad button adds 10: 750 → 760.
        Player.Click("Coin1");
        Assert.Equal("InAppConsumable 1", NativeBridge.Requests[NativeBridge.Requests.Count - 1]);
        Assert.Equal("50", Play.Text("CoinsText"));
        NativeBridge.Paid = true;
        Player.Click("Coin3");
        Assert.Equal("750", Play.Text("CoinsText"));
        NativeBridge.Paid = false;
        Player.Click("VdeoAdBtn");
        Assert.Equal(760, DataHandlerScript.instance.GetTotalCoins());

        Player.Click("CarsBtn");
        Assert.Equal(GameStates.ShopCars, GameScreenHandler.instance._gameStates);
        // Car1 is locked and priced 0.99. Buying it with virtual money takes 150 coins (760 →
        // 610), sets Car1Temporary and closes the purchase panel. Clicking it again selects it and
        // gives the player's car the RedCar material.
        Assert.Equal("Locked", Play.Text("Car1Text"));
        Player.Click("Car1");
        Assert.Equal("0.99", Play.Text("AmountTxt"));
        Player.Click("VirtualMoney");
        Assert.Equal(610, DataHandlerScript.instance.GetTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Temporary"));
        Assert.False(Play.Shown("CarPurchasePanel"));
        Player.Click("Car1");
        Assert.Equal("Selected", Play.Text("Car1Text"));
        Assert.Equal("RedCar", PlayerCarController.instance.GetComponent<Renderer>().material.name);

        // Car2's video option sets Car2Temporary. Car3's purchase does nothing while unpaid and
        // saves Car3 once paid, hiding its buy button and the panel.
        Player.Click("Car2");
        Player.Click("VideoAdd");
        Assert.Equal(1, PlayerPrefs.GetInt("Car2Temporary"));
        Player.Click("Car3");
        Player.Click("PurchaseButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Car3"));
        NativeBridge.Paid = true;
        Player.Click("PurchaseButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Car3"));
        Assert.False(Play.Shown("BuyCar3") || Play.Shown("CarPurchasePanel"));

        // With only 100 coins, buying Car4 with virtual money opens the not-enough-coins pop-up.
        // Escape closes only the pop-up and leaves the shop page open.
        DataHandlerScript.instance.SetTotalCoins(100);
        Player.Click("Car4");
        Player.Click("VirtualMoney");
        Assert.True(Play.Shown("NotEnoughCoins(Clone)") && ShopScript.instance.NotEnoughCoinsPopUp);
        Player.Escape();
        Assert.False(Play.Shown("NotEnoughCoins(Clone)") || ShopScript.instance.NotEnoughCoinsPopUp);
        Assert.True(Play.Shown("ShopPageIOS"));
        Player.Click("CloseCarPurchasePanel");
        // Back returns to the menu showing 100 coins. The menu's shop button then opens the shop
        // on cars, not coins.
        Play.Open("BackBtn");
        Assert.True(Play.Shown("MainMenu") && !Play.Shown("ShopPageIOS"));
        Assert.Equal("100", Play.Text("TotalCoins"));
        Play.Open("ShopButton");
        Assert.True(Play.Shown("CarsPanel") && !Play.Shown("CoinsPanel"));
        Play.NoErrors();
    }

    [Fact]
    public void UpgradesCostMoreEachLevelAndShortCoinsOpenThePopUp()
    {
        Play.Launch();
        // SpeedUp level 5 is the top: its price reads FULL POWER and its button is not
        // interactable.
        PlayerPrefs.SetInt("SpeedUp", 5);
        Player.Wait(3.8f);
        DataHandlerScript.instance.SetTotalCoins(450);
        Play.Open("PowerUpsBtn");
        Assert.True(Play.Shown("PowerUpsPanel"));
        Assert.Equal("FULL POWER", Play.Text("UpgradePrice5"));
        Assert.False(GameObject.Find("UpgradeBtn5").GetComponent<UnityEngine.UI.Button>().interactable);
        // Upgrade 1 costs 100, then 300, then 500. Starting from 450 coins, 450 - 100 - 300 = 50.
        // TimeForGodMode is saved as 2 and then 4, and the handler's god mode time reads 14.
        Assert.Equal("100Coins", Play.Text("UpgradePrice1"));
        Player.Click("UpgradeBtn1");
        Assert.Equal("300Coins", Play.Text("UpgradePrice1"));
        Assert.True(Play.Shown("GodModeLevel1"));
        Assert.Equal(2, PlayerPrefs.GetInt("TimeForGodMode"));
        Player.Click("UpgradeBtn1");
        Assert.Equal("500Coins", Play.Text("UpgradePrice1"));
        Assert.Equal(4, PlayerPrefs.GetInt("TimeForGodMode"));
        Assert.Equal(14, PlayerPowerUpHandler.instance._iTimeForGodMode);
        Assert.Equal("50", Play.Text("CoinsText"));

        // The third upgrade costs 500, more than the 50 coins held, so the level stays 2, the
        // coins stay 50 and the pop-up opens. Its video button adds 10 (60), and after closing it
        // and one step the pop-up is gone.
        Player.Click("UpgradeBtn1");
        Assert.Equal(2, DataHandlerScript.instance.GetGodMode());
        Assert.Equal(50, DataHandlerScript.instance.GetTotalCoins());
        Assert.True(Play.Shown("NotEnoughCoins(Clone)"));
        Player.Click("VideoBtn");
        Assert.Equal("60", Play.Text("CoinsText"));
        Player.Click("CloseBtn");
        Runtime.Step();
        Assert.False(Play.Shown("NotEnoughCoins(Clone)"));
        Play.NoErrors();
    }

    [Fact]
    public void HelpPagesTurnWithTheirToggles()
    {
        Play.ToMenu();
        Player.Wait(0.3f);
        Play.Open("HelpButton");
        Assert.Equal(GameStates.Help, GameScreenHandler.instance._gameStates);
        // Toggles mark the current help page. Two Next clicks and 1 s of scrolling turn on the
        // third toggle with the scrollbar at 2/3, and Prev turns on the second.
        UnityEngine.UI.Toggle[] toggles = GameObject.Find("PageToggles").GetComponentsInChildren<UnityEngine.UI.Toggle>();
        Assert.True(toggles[0].isOn);
        Player.Click("NextButton");
        Player.Click("NextButton");
        Player.Wait(1f);
        Assert.True(toggles[2].isOn && !toggles[0].isOn);
        Assert.Equal(2f / 3f, GameObject.Find("Scrollbar").GetComponent<UnityEngine.UI.Scrollbar>().value, 4);
        Player.Click("PrevButton");
        Assert.True(toggles[1].isOn);

        Transform content = GameObject.Find("Content").transform;
        // The move buttons shift the content to x = -11.9 and back to 0.
        Player.Click("MoveRightButton");
        Assert.Equal(-11.9f, content.position.x, 4);
        Player.Click("MoveLeftButton");
        Assert.Equal(0f, content.position.x, 4);
        Player.Click("BackButton");
        Assert.True(Play.Until(() => Play.Shown("MainMenu") && !Play.Shown("Help"), 2f));
        Play.NoErrors();
    }

    [Fact]
    public void AchievementsAreSentOnceEach()
    {
        Play.ToMenu();
        // Values tied to achievements are seeded before two steps. Each achievement id appears
        // once in the log, so the second step sends no repeats.
        DataHandlerScript.instance.SetTotalCoins(10);
        PlayerPrefs.SetInt("CollectGodPower", 2);
        PlayerPrefs.SetInt("Car2", 1);
        PlayerPrefs.SetInt("CurrentScore", 50000);
        DataHandlerScript.instance.SetCurrentTime(180);
        Runtime.Step();
        Runtime.Step();
        Assert.Equal(new[] { "Send_Achievement 1", "Send_Achievement 2", "Send_Achievement 4", "Send_Achievement 7", "Send_Achievement 9", "Send_Achievement 11" },
            NativeBridge.Requests.FindAll(r => r.StartsWith("Send_Achievement")));
    }

    [Fact]
    public void FullScreenAdsArePacedAndVideoAdsAreNot()
    {
        Play.Launch();
        ExternalInterfaceHandler external = ExternalInterfaceHandler.Instance;
        // The full-screen request at launch is dropped; 2 goes at 30.1 s; 3 right after is
        // dropped. 4, sent 29 s later, is dropped, and 5, 30.1 s after 2, goes. The video ad is
        // sent at once.
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "1");
        Player.Wait(30.1f);
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3");
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1");
        Player.Wait(29f);
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "4");
        Player.Wait(1.1f);
        external.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "5");
        Assert.Equal(new[] { "Show_FullScreen_Ads 2", "Show_Video_Ads 1", "Show_FullScreen_Ads 5" }, NativeBridge.Requests.FindAll(r => r.StartsWith("Show_")));
    }
}
