/*
 * Drives whole runs through the Play, Player and Runtime helpers and checks the game's singletons,
 * UI texts, PlayerPrefs and the native request log after each step. Most tests start with
 * Play.StartRun, often turning follow cars off so traffic stays predictable. They then advance
 * time with Player.Wait or Runtime.Run, assert on state, and end with Play.NoErrors. The helpers
 * PickUp, CrashIntoTheWallBehind, TutorialStep and Junction hold the repeated steps: dropping a
 * one-power-up box under the car, reversing into the wall to end a run, waiting for a tutorial
 * trigger to be gone, and finding a junction by its position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Runs from the menu on: loading, driving, pickups and power-ups, game over, pause and the tutorial.</summary>
public class RunTests
{
    /// <summary>
    /// Position of the car's parent, which these checks treat as the car's place on the road;
    /// Play.Car itself is checked in local space for body offsets.
    /// </summary>
    static Transform Parent { get { return Play.Car.parent; } }

    /// <summary>
    /// Clip currently set on the background music source, read to tell the menu track from the game
    /// track by name.
    /// </summary>
    static AudioClip Music { get { return GameObject.Find("Sound/BGMusic").GetComponent<AudioSource>().clip; } }

    [Fact]
    public void PlayShowsTheLoadingScreenBuildsThePoolAndCountsTheRun()
    {
        Play.ToMenu();
        Player.Wait(0.3f);
        Player.Click("PlayButton");
        // Clicking Play swaps the menu for the loading screen in the same frame, before any wait.
        Assert.True(Play.Shown("LoadingScreen") && !Play.Shown("MainMenu"));
        Player.Wait(0.35f);
        Transform loadingCar = GameObject.Find("LoadingCar").transform;
        // 0.35 s in, the loading car's curve animation is running, and 0.1 s later it has lifted
        // above zero height.
        Assert.True(loadingCar.GetComponent<AnimationWithCurves>().enabled);
        Player.Wait(0.1f);
        Assert.True(loadingCar.localPosition.y > 0f);
        Assert.True(Play.Until(() => GameHandler.instance._GameState == eGameState.Playing, 1f));
        // Once Playing is reached, the pool holds 9 patterns in all, counting those placed on the
        // ground and those waiting in the pool.
        Assert.Equal(9, PatternPoolHandler.instance._PatternsPlaced.Count + PatternPoolHandler.instance._PatternsInPool.Count);
        Runtime.Step();
        Assert.True(Play.Shown("GamePlayScreen") && !Play.Shown("LoadingScreen"));
        Assert.Equal("GameMusic", Music.name);
        // Every mystery box placed at start shows exactly one active power-up.
        foreach (PowerScript box in Object.FindObjectsOfType<PowerScript>())
            Assert.Single(System.Array.FindAll(box.Powerups, p => p.activeSelf));
        // 1.5 s into the run the car has collected 2 coins from its lane: the counters read 2
        // coins and 1 second, and the saved total rises from 50 to 52.
        Player.Wait(1.5f);
        Assert.Equal("2", Play.Text("CoinsText"));
        Assert.Equal("1", Play.Text("TimerText"));
        Assert.Equal(1, DataHandlerScript.instance.GetCurrentTime());
        Assert.Equal(52, DataHandlerScript.instance.GetTotalCoins());
        Play.NoErrors();
    }

    [Fact]
    public void TheCarDrivesItsLaneWithSpinningTyresAndStopsBeforeAWall()
    {
        // Follow cars are turned off in the setup callback passed to StartRun, so no chaser
        // reaches the car during the drive.
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        // While driving, every tyre's rotate component and the movement particles are on.
        Assert.All(PlayerCarController.instance._Tyres, t => Assert.True(t.GetComponent<CRotate>().enabled));
        Assert.True(Play.Shown("MovementParticles"));
        Transform camera = GameObject.Find("CameraTrail").transform;
        // The camera-to-car offset recorded here must be unchanged after driving, so the camera
        // keeps a fixed distance from the car.
        Vector3 offset = camera.position - Play.Car.position;
        float z = Parent.position.z;
        // 0.5 s of driving moves the parent 3 units forward, i.e. 6 units per second, compared to
        // 1 decimal place, and keeps it in the lane at x = 5.
        Player.Wait(0.5f);
        Assert.Equal(z + 3f, Parent.position.z, 1);
        Assert.Equal(5f, Parent.position.x);
        Assert.Equal(offset, camera.position - Play.Car.position);

        // The collision flag is cleared before the swipe down so the reverse is taken; the car
        // then drives back toward the wall behind the start.
        PlayerCarController.instance._CarMovementValues._IsCollisionDetected = false;
        Player.Swipe("down");
        Player.Wait(2f);
        // z is sampled after 2 s of reversing and is unchanged 1 s later, so the car has stopped.
        // z above -2.1 shows it stopped short of the wall, and the run is still Playing.
        z = Parent.position.z;
        Player.Wait(1f);
        Assert.Equal(z, Parent.position.z);
        Assert.True(z > -3f + 0.9f);
        Assert.Equal(eGameState.Playing, GameHandler.instance._GameState);
        Play.NoErrors();
    }

    static void PickUp(string tag)
    {
        // Spawns a mystery box from the AI handler's prefab right on the car and keeps active only
        // the power-up with the matching tag, so exactly that one is collected. The 0.1 s run
        // gives the pickup time to trigger; callers stop the car first so it stays on the box.
        GameObject box = Object.Instantiate(AiHandler.instance._MysteryBoxPrefab, Play.Car.position, Quaternion.identity);
        PowerScript power = box.GetComponent<PowerScript>();
        foreach (GameObject p in power.Powerups) p.SetActive(p.tag == tag);
        Runtime.Run(0.1f);
    }

    /// <summary>Coins on the road, then each power-up of a mystery box: its part, its count for the
    /// achievements, and its end.</summary>
    [Fact]
    public void PickupsDoTheirPartAndPowerUpsEnd()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        Player.Wait(0.6f);
        // After 0.6 s the car has gathered 2 coins from the road: the total is 50 + 2 = 52 and the
        // current count is 2. Its speed is then set to 0 so each spawned box lands under it.
        Assert.Equal(52, DataHandlerScript.instance.GetTotalCoins());
        Assert.Equal(2, DataHandlerScript.instance.GetCurrentCoins());
        PlayerCarController.instance._CarMovementValues._SpeedOfCar = 0f;
        PlayerPowerUpHandler powerUps = PlayerPowerUpHandler.instance;
        // Traffic present now is captured once. The loop checks the speeds of these same cars, and
        // the car-destroy step checks that every one of them is gone.
        List<Ai_CarHandler> traffic = new List<Ai_CarHandler>(Object.FindObjectsOfType<Ai_CarHandler>());

        // A coin cluster adds 10: the total goes 52 → 62 and the current count 2 → 12, with the
        // collect text showing the 10.
        PickUp("CoinCluster");
        Assert.Equal(62, DataHandlerScript.instance.GetTotalCoins());
        Assert.Equal("10  Coins Collected", Play.Text("CollectableText"));
        Assert.Equal("12", Play.Text("CoinsText"));

        (string tag, string panel, float speed)[] timed = { ("SpeedUp", "SpeedUpPanel", 6f), ("SpeedDown", "SpeedDownPanel", 1f), ("Freezer", "FreezePanel", 0f), ("GodMode", "GodPanel", 3f) };
        foreach (var p in timed)
        {
            PickUp(p.tag);
            Assert.True(Play.Shown(p.panel), p.tag);
            // 0.1 s after pickup the panel's countdown reads 9; after a 10 s wait the panel is
            // hidden and traffic is back at speed 3.
            Assert.Equal("9", Play.Text(p.panel + "/Seconds"));
            Assert.All(traffic, c => Assert.Equal(p.speed, c._CarMovementValues._SpeedOfCar));
            Player.Wait(10f);
            Assert.False(Play.Shown(p.panel), p.tag);
            Assert.All(traffic, c => Assert.Equal(3f, c._CarMovementValues._SpeedOfCar));
        }
        // A second round of pickups checks the effect each power-up turns on (shield, fog, crown)
        // and that god mode sets the handler's flag.
        PickUp("SpeedUp");
        Assert.True(Play.Shown("SpeedShield2"));
        Assert.Equal("9", Play.Text("SpeedUpPanel/Seconds"));
        PickUp("Freezer");
        Assert.True(Play.Shown("FogEffect"));
        PickUp("GodMode");
        Assert.True(Play.Shown("Crown") && powerUps._bIsInGodMode);
        // Car destroy shows its text, and after 1 s every traffic car captured above is destroyed;
        // Unity's == null is true for a destroyed object.
        PickUp("CarDestroy");
        Assert.True(Play.Shown("AiCarDestroyText"));
        Player.Wait(1f);
        Assert.All(traffic, c => Assert.True(c == null));
        // Pickup counters saved for achievements: coin 1, car destroy 1, and speed-up, freeze and
        // god 2 each (once in the loop and once after it).
        Assert.Equal(new[] { 1, 2, 2, 2, 1 }, new[] { PlayerPrefs.GetInt("CollectCoinPower"), PlayerPrefs.GetInt("CollectSpeedUpPower"), PlayerPrefs.GetInt("CollectFreezePower"), PlayerPrefs.GetInt("CollectGodPower"), PlayerPrefs.GetInt("CollectCarDestroy") });
        Play.NoErrors();
    }

    static void CrashIntoTheWallBehind()
    {
        // Swipes down to reverse into the wall behind, asserts the game over screen appears within
        // 3 s, then waits 0.3 s more.
        Player.Swipe("down");
        Assert.True(Play.Until(() => Play.Shown("GameOverScreen"), 3f));
        Player.Wait(0.3f);
    }

    /// <summary>A crash scores the run and keeps the bests; the game over screen's buttons lead on
    /// and back, and replay starts a new run at once.</summary>
    [Fact]
    public void GameOverScoresTheRunAndLeadsOn()
    {
        Play.StartRun(() =>
        {
            AiHandler.instance._CreateFollowAi = false;
            // Car1Temporary is set without Car1 owned, and Car2Temporary with Car2 owned. After
            // game over only Car1's flag has been cleared.
            PlayerPrefs.SetInt("Car1Temporary", 1);
            PlayerPrefs.SetInt("Car2", 1);
            PlayerPrefs.SetInt("Car2Temporary", 1);
        });
        Player.Wait(1f);
        CrashIntoTheWallBehind();
        Assert.Equal(eGameState.GameOver, GameHandler.instance._GameState);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // Each second scores 100 and each of the 2 coins 50, so a 2 s run gives 2*100 + 2*50 =
        // 300. On this first run the bests equal this run's score and time.
        int seconds = DataHandlerScript.instance.GetCurrentTime(), score = seconds * 100 + 2 * 50;
        Assert.True(seconds >= 2);
        Assert.Equal("Looted Gold  2", Play.Text("CoinsText"));
        // Time is shown as hours:minutes:seconds, so a short run reads 0:0: followed by the
        // seconds.
        Assert.Equal("Time  0:0:" + seconds, Play.Text("TimerText"));
        Assert.Equal("Score  " + score, Play.Text("CurrentScoreText"));
        Assert.Equal("Best Score  " + score, Play.Text("HighScoreText"));
        Assert.Equal("Best Time  0:0:" + seconds, Play.Text("BestTimer"));
        // The last native request reports the score, and no full-screen ad has been requested for
        // this game over.
        Assert.Equal("Send_Score 1_" + score, NativeBridge.Requests[NativeBridge.Requests.Count - 1]);
        Assert.Equal(0, Play.Sent("Show_FullScreen_Ads"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car1Temporary"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car2Temporary"));

        // Settings and Back return to the same game over texts. The shop opens on the cars panel,
        // and Escape plus 0.6 s returns to game over with the shop page closed.
        Play.Open("SettingsButton");
        Play.Open("BackButton");
        Assert.Equal("Looted Gold  2", Play.Text("CoinsText"));
        Assert.Equal("Score  " + score, Play.Text("CurrentScoreText"));
        Play.Open("ShopButton");
        Assert.True(Play.Shown("CarsPanel"));
        Player.Escape();
        Player.Wait(0.6f);
        Assert.True(Play.Shown("GameOverScreen") && !Play.Shown("ShopPageIOS"));
        Player.Click("HighScoreButton");
        Player.Click("Acheivement");
        Player.Click("ShareBtn");
        // The leaderboard, achievement and share buttons each send one native request, in click
        // order.
        Assert.Equal(new[] { "Show_Score", "Show_Achievement", "ShareScreen" }, NativeBridge.Requests.GetRange(NativeBridge.Requests.Count - 3, 3));

        Player.Click("ReplayButton");
        // Replay shows the loading page at once and reaches Playing within 2 s without showing the
        // main menu.
        Assert.True(Play.Shown("LoadingPage") && !Play.Shown("Screen"));
        Assert.True(Play.Until(() => GameHandler.instance._GameState == eGameState.Playing, 2f));
        Assert.False(Play.Shown("MainMenu"));
        Runtime.Step();
        // The second run crashes almost at once and is shorter than the first, so the best score
        // and best time keep the first run's values.
        CrashIntoTheWallBehind();
        Assert.Equal("Best Score  " + score, Play.Text("HighScoreText"));
        Assert.Equal("Best Time  0:0:" + seconds, Play.Text("BestTimer"));
        Player.Click("HomeButton");
        Assert.True(Play.Until(() => Play.Shown("MainMenu"), 2f));
        Play.NoErrors();
    }

    /// <summary>Pause stops the game; resume goes on where it stopped with the saved timers shown,
    /// restart begins a new run at once, counting its own coins, and home goes to the menu.</summary>
    [Fact]
    public void PauseResumesRestartsOrGoesHome()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        // Speed-up is started directly so its countdown can be checked across the pause, which
        // comes 1.5 s later.
        PlayerPowerUpHandler.instance.SpeedUpPower();
        Player.Wait(1.5f);
        Play.Open("PauseButton");
        Assert.True(Play.Shown("GamePauseScreen") && !Play.Shown("GamePlayScreen"));
        // Pausing sets the time scale to 0, switches to the menu track and freezes the car: its
        // parent does not move during a 1 s wait.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(eGameState.Paused, GameHandler.instance._GameState);
        Assert.Equal("MenuMusic", Music.name);
        Vector3 at = Parent.position;
        Player.Wait(1f);
        Assert.Equal(at, Parent.position);

        Play.Open("Resume");
        // Resume restores a time scale of 1, the car moves on from where it stopped, and the
        // speed-up countdown reads 7.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Parent.position.z > at.z);
        Assert.Equal("7", Play.Text("SpeedUpTextDTime"));

        Play.Open("PauseButton");
        Play.Open("Restart");
        // Restart sets the load type to 1 and reaches Playing within 1 s, with current coins at 0
        // and the PauseActive pref at 0.
        Assert.Equal(1, GuiHandler.LoadType);
        Assert.True(Play.Until(() => GameHandler.instance._GameState == eGameState.Playing, 1f));
        Assert.Equal(0, DataHandlerScript.instance.GetCurrentCoins());
        Assert.Equal(0, PlayerPrefs.GetInt("PauseActive"));
        Player.Wait(0.3f);

        Play.Open("PauseButton");
        // Home from pause shows the main menu and sets the game state to Idle.
        Play.Open("Home");
        Assert.True(Play.Shown("MainMenu"));
        Assert.Equal(eGameState.Idle, GameHandler.instance._GameState);
        Play.NoErrors();
    }

    static void TutorialStep(string step)
    {
        // Waits up to 6 s for the named trigger object to be gone; the step name is the failure
        // message.
        Assert.True(Play.Until(() => GameObject.Find(step) == null, 6f), step);
    }

    static JunctionHandler Junction(float x, float z)
    {
        // Matches an exact ground position with y at 0, using Unity's Vector3 ==, which allows
        // only a very small tolerance. Returns null when no junction stands there.
        foreach (JunctionHandler j in Object.FindObjectsOfType<JunctionHandler>())
            if (j.transform.position == new Vector3(x, 0f, z)) return j;
        return null;
    }

    /// <summary>
    /// The tutorial's triggers lay its patterns, gate the swipes, make its car and set revive points;
    /// a crash revives the car with the patterns rebuilt, and the last step lays normal patterns.
    /// </summary>
    [Fact]
    public void TheTutorialGatesSwipesRevivesAndEnds()
    {
        Play.StartRun(tutorial: true);
        PlayerCarController car = PlayerCarController.instance;
        // In tutorial mode no normal patterns are placed. The first tutorial piece is shown, and
        // passing Tutorial1 lays piece 2 at z = 20.
        Assert.Empty(PatternPoolHandler.instance._PatternsPlaced);
        Assert.True(Play.Shown("Tutorial_1(Clone)"));
        TutorialStep("Tutorial1");
        Assert.Equal(new Vector3(0f, 0f, 20f), GameObject.Find("Tutorial_2(Clone)").transform.position);
        TutorialStep("Tutorial2");
        Assert.False(Play.Shown("Tutorial_1(Clone)"));
        GameObject second = GameObject.Find("Tutorial_2(Clone)");

        // The car drives past z = 17, crashes, and comes back below 14. Instead of game over it is
        // revived in lane x = 5 at z 12 to 12.2 and the state stays Playing. Piece 2 is a new
        // object under the same name, and no explosion appears.
        Assert.True(Play.Until(() => Parent.position.z > 17f, 3f));
        Assert.True(Play.Until(() => Parent.position.z < 14f, 2f));
        Assert.Equal(5f, Parent.position.x);
        Assert.InRange(Parent.position.z, 12f, 12.2f);
        Assert.Equal(eGameState.Playing, GameHandler.instance._GameState);
        Assert.True(second == null && Play.Shown("Tutorial_2(Clone)"));
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        // An AI car placed on the car causes another revive. The car returns below z = 12.1 with
        // its body's local position and rotation unchanged.
        Vector3 body = Play.Car.localPosition;
        GameObject rival = Object.Instantiate(AiHandler.instance._AiCarPrefab, Play.Car.position, Quaternion.identity);
        Assert.True(Play.Until(() => Parent.position.z > 13f, 1f));
        Assert.True(Play.Until(() => Parent.position.z < 12.1f, 1f));
        Assert.Equal(body, Play.Car.localPosition);
        Assert.Equal(Quaternion.identity, Play.Car.localRotation);
        Object.Destroy(rival);

        // Down and right swipes leave the car moving up, while left is taken within 1 s.
        Player.Swipe("down");
        Player.Swipe("right");
        Assert.Equal(eCarMovementType.MovingUp, car._CarMovementType);
        Player.Swipe("left");
        Assert.True(Play.Until(() => car._CarMovementType == eCarMovementType.MovingLeft, 1f));
        // After Tutorial11, right and down keep lane 2, and up changes neither the lane nor the
        // MovingLeft direction.
        TutorialStep("Tutorial11");
        Player.Swipe("right");
        Player.Swipe("down");
        Assert.Equal(eLaneState.Lane2, car._LaneState);
        Player.Swipe("up");
        Assert.Equal(eLaneState.Lane2, car._LaneState);
        Assert.Equal(eCarMovementType.MovingLeft, car._CarMovementType);

        TutorialStep("Tutorial3");
        // Tutorial3 lays piece 4 at (-40, 0, 20). Tutorial14 appears only after Tutorial12 is
        // passed, and by then an AI car with 3 waypoints exists.
        Assert.Equal(new Vector3(-40f, 0f, 20f), GameObject.Find("Tutorial_4(Clone)").transform.position);
        Assert.Null(GameObject.Find("Tutorial14"));
        TutorialStep("Tutorial12");
        Assert.True(Play.Shown("Tutorial14"));
        Ai_CarHandler tutorialCar = Object.FindObjectsOfType<Ai_CarHandler>()[0];
        Assert.Equal(3, tutorialCar._WayPoints.Count);
        TutorialStep("Tutorial13");
        TutorialStep("Tutorial14");
        // Tutorial12 is active again once Tutorial14 has been passed.
        Assert.True(Play.Shown("Tutorial12"));
        TutorialStep("Tutorial4");
        Assert.False(Play.Shown("Tutorial_3(Clone)"));
        TutorialStep("Tutorial15");
        // After Tutorial15, up and down swipes leave the car in lane 1.
        Player.Swipe("up");
        Assert.Equal(eLaneState.Lane1, car._LaneState);
        Player.Swipe("down");
        Assert.Equal(eLaneState.Lane1, car._LaneState);
        TutorialStep("Tutorial114");
        // The first ground carries a pattern. CreateNormalPatternsInTutorial, called directly,
        // returns ground 1's pattern to the pool deactivated and leaves 2 patterns placed.
        GroundPoolHandler ground = Object.FindObjectsOfType<GroundPoolHandler>()[0];
        Assert.NotNull(ground._Grounds[0]._GeneratedPattern);
        GameObject laid = ground._Grounds[1]._GeneratedPattern;
        ground.CreateNormalPatternsInTutorial();
        Assert.Contains(laid, PatternPoolHandler.instance._PatternsInPool);
        Assert.False(laid.activeSelf);
        Assert.Equal(2, PatternPoolHandler.instance._PatternsPlaced.Count);

        // The final trigger ends tutorial mode within 0.1 s: pieces 4 and 5 and the tutorial AI
        // car are gone, every ground has a pattern, the car keeps moving left, and a junction
        // stands at (-65, 0, 15).
        TutorialStep("Tutorial16");
        Runtime.Run(0.1f);
        Assert.False(GameHandler.instance._IsTutorialMode);
        Assert.False(Play.Shown("Tutorial_4(Clone)") || Play.Shown("Tutorial_5(Clone)"));
        Assert.True(tutorialCar == null);
        Assert.All(ground._Grounds, g => Assert.NotNull(g._GeneratedPattern));
        Assert.Equal(eCarMovementType.MovingLeft, car._CarMovementType);
        Assert.NotNull(Junction(-65f, 15f));
        Play.NoErrors();
    }
}
