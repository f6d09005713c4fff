/*
 * Drives the full game through its own scenes: each test uses Play.StartRun or Play.Launch to
 * reach a run or the menu, then feeds swipes, drags or power-up calls and steps frames. It checks
 * the controller's lane, movement and position states, the heading and position of the car's
 * parent transform, PlayerPrefs counters and the game state. Play.Until is used throughout to wait
 * a bounded number of frames for a state, so a missed state fails with false rather than hanging.
 */
using UnityEngine;
using Xunit;

/// <summary>Swipes, lanes, turns, power-up timers, god mode and crashes, in runs of the start's scene.</summary>
public class DrivingTests
{
    static PlayerCarController Controller { get { return PlayerCarController.instance; } }
    /// <summary>
    /// The car's parent is the transform that carries heading and forward motion, so turns and
    /// reverses are read from it.
    /// </summary>
    static Transform Parent { get { return Play.Car.parent; } }

    [Fact]
    public void SwipesFollowTheirMainAxisPastTheThreshold()
    {
        Play.StartRun();
        // A 40 pixel drag stays under the swipe threshold, while 55 and 60 pixel drags register,
        // so the threshold lies above 40 and at most 55.
        Play.Drag(40f, 10f);
        Assert.Equal(eSwipeResultType.SwipedNone, Controller._SwipeResult);
        Play.Drag(60f, 20f);
        Assert.Equal(eSwipeResultType.SwipedRight, Controller._SwipeResult);
        // The longer axis decides the direction: dy of 80 beats dx of -60, giving up.
        Play.Drag(-60f, 80f);
        Assert.Equal(eSwipeResultType.SwipedUp, Controller._SwipeResult);
        Play.Drag(-120f, 30f);
        Assert.Equal(eSwipeResultType.SwipedLeft, Controller._SwipeResult);
        Play.Drag(10f, -55f);
        Assert.Equal(eSwipeResultType.SwipedDown, Controller._SwipeResult);
    }

    [Fact]
    public void LanesChangeTowardTheFreeSideAndABackSwipeReverses()
    {
        Play.StartRun();
        Assert.Equal(eLaneState.Lane1, Controller._LaneState);
        // The car starts in Lane1 and a right swipe leaves it there; a left swipe moves it to
        // Lane2, a second left stays, and right returns it.
        Player.Swipe("right");
        Assert.Equal(eLaneState.Lane1, Controller._LaneState);
        Player.Swipe("left");
        Assert.Equal(eLaneState.Lane2, Controller._LaneState);
        Player.Swipe("left");
        Assert.Equal(eLaneState.Lane2, Controller._LaneState);
        Player.Swipe("right");
        Assert.Equal(eLaneState.Lane1, Controller._LaneState);

        Player.Swipe("down");
        Assert.Equal(eCarMovementType.MovingDown, Controller._CarMovementType);
        // A down swipe reverses the car: its parent turns to 180 and then moves toward smaller z.
        Assert.Equal(180f, Parent.eulerAngles.y);
        float z = Parent.position.z;
        Runtime.Step();
        Assert.True(Parent.position.z < z);
        Player.Swipe("up");
        Assert.Equal(eCarMovementType.MovingUp, Controller._CarMovementType);
        Assert.Equal(0f, Parent.eulerAngles.y);
        Play.NoErrors();
    }

    [Fact]
    public void ASwipeBeforeAJunctionIsKeptAndADisabledExitRefused()
    {
        Play.StartRun();
        Assert.True(Play.Until(() => Parent.position.z > 2.2f, 5f));
        // The left swipe comes before the junction, while the car is still on the path; it is kept
        // and taken once the car enters the junction.
        Player.Swipe("left");
        Assert.Equal(eCarPositionType.OnPath, Controller._CarPositionType);
        Assert.Equal(eCarMovementType.MovingUp, Controller._CarMovementType);
        Assert.Equal(eLaneState.Lane1, Controller._LaneState);
        Assert.True(Play.Until(() => Controller._CarMovementType == eCarMovementType.MovingLeft, 1f));
        Assert.Equal(eCarPositionType.InJunction, Controller._CarPositionType);

        JunctionHandler next = null;
        foreach (JunctionHandler j in Object.FindObjectsOfType<JunctionHandler>())
            if (j.transform.position == new Vector3(-5f, 0f, 5f)) next = j;
        // The junction at (-5, 0, 5) has its down exit turned off, so the down swipe there must
        // leave the car heading left at 270.
        next._IsDownTurnEnabled = false;
        Assert.True(Play.Until(() => Controller._CurrentJunctionHandler == next, 4f));
        Player.Swipe("down");
        Runtime.Run(0.2f);
        Assert.Equal(eCarMovementType.MovingLeft, Controller._CarMovementType);
        Assert.Equal(270f, Parent.eulerAngles.y, 3);
        Play.NoErrors();
    }

    /// <summary>
    /// Round the four junctions ahead of the start one way, a reverse, then round them the other way:
    /// the eight turns, each ending on the crossing road with the new heading after sweeping 90 degrees.
    /// </summary>
    [Fact]
    public void EveryTurnEndsOnTheNewRoadAfterANinetyDegreeSweep()
    {
        // Traffic is turned off before Play so AI cars cannot block or crash the loop of turns.
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = AiHandler.instance._CreateAi = false);
        (string swipe, float x, float z, float heading)[] turns =
        {
            ("left", 5f, 15f, 270f), ("down", -5f, 15f, 180f), ("right", -5f, 5f, 90f), ("up", 5f, 5f, 0f),
            ("left", 5f, 5f, 270f), ("up", -5f, 5f, 0f), ("right", -5f, 15f, 90f), ("down", 5f, 15f, 180f),
        };
        for (int i = 0; i < turns.Length; i++)
        {
            // After the first four turns the car is back heading up; a down swipe on the path
            // reverses it so the second loop runs the other way.
            if (i == 4)
            {
                Assert.True(Play.Until(() => Controller._CarPositionType == eCarPositionType.OnPath, 2f));
                Player.Swipe("down");
                Assert.Equal(180f, Parent.eulerAngles.y);
            }
            var turn = turns[i];
            Vector3 at = new Vector3(turn.x, 0f, turn.z);
            Assert.True(Play.Until(() => Controller._CarPositionType == eCarPositionType.InJunction && Controller._CurrentJunctionHandler.transform.position == at, 5f), "junction " + i);
            float last = Parent.eulerAngles.y, swept = 0f;
            Player.Swipe(turn.swipe);
            // The frame cap of 300 keeps a turn that never ends from hanging the test.
            for (int frame = 0; frame < 300 && Controller._CarMovementState == eCarMovementState.TakingTurn; frame++)
            {
                Runtime.Step();
                float heading = Parent.eulerAngles.y;
                // The wrap puts each frame's change in the range -180 to 180 before taking its
                // size. From 350 to 10 the change is -340, which becomes 200 after adding 540,
                // stays 200 after % 360, and gives 20 after subtracting 180.
                swept += Mathf.Abs(((heading - last) % 360f + 540f) % 360f - 180f);
                last = heading;
            }
            Assert.Equal(eCarMovementState.ForwardMovement, Controller._CarMovementState);
            Assert.Equal(turn.heading, Parent.eulerAngles.y, 3);
            Assert.InRange(swept, 89f, 91f);
            // On a road heading 0 or 180 the car must line up on the junction's x, and on a road
            // heading 90 or 270 on its z.
            if (turn.heading == 0f || turn.heading == 180f) Assert.Equal(turn.x, Parent.position.x, 3);
            else Assert.Equal(turn.z, Parent.position.z, 3);
        }
        Play.NoErrors();
    }

    [Fact]
    public void StoredUpgradeLevelsSetThePowerUpDurations()
    {
        Play.Launch();
        PlayerPrefs.SetInt("TimeForGodMode", 4);
        PlayerPrefs.SetInt("TimeforFreezer", 6);
        PlayerPrefs.SetInt("TimeforSpeedUp", 3);
        PlayerPrefs.SetInt("TimeforSpeedDown", 10);
        PlayerPrefs.SetInt("CoinPowerValue", 8);
        Player.Wait(3.5f);
        PlayerPowerUpHandler powerUps = PlayerPowerUpHandler.instance;
        // Stored levels 4, 6, 3, 10 and 8 are expected to give durations 14, 16, 7, 20 and the
        // coin value 18.
        Assert.Equal(new[] { 14, 16, 7, 20, 18 }, new[] { powerUps._iTimeForGodMode, powerUps._iTimeForEnemyFreez, powerUps._iTimeForSpeedUp, powerUps._iTimeForSpeedDown, powerUps.CoinpowerValue });
    }

    [Fact]
    public void TrafficGoesBackToNormalOnlyWhenNoOtherEffectRuns()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        // A stopped car keeps the run going on the straight road while the timers run.
        Controller._CarMovementValues._SpeedOfCar = 0f;
        int normals = 0;
        AiHandler.instance.Normal += () => normals++;
        PlayerPowerUpHandler powerUps = PlayerPowerUpHandler.instance;
        // Speed-down is set to outlast speed-up, so at 10.5 seconds only speed-up has ended and at
        // 14.5 seconds both have.
        powerUps._iTimeForSpeedDown = 14;
        powerUps.SpeedUpPower();
        powerUps.SpeedDownPower();
        Runtime.Run(8.5f);
        Assert.True(powerUps.SpeedUpPwrActive && powerUps.SpeedDwnPwrActive);
        Assert.Equal(1, PlayerPrefs.GetInt("TimerSpeedUp"));
        Runtime.Run(2f);
        Assert.False(powerUps.SpeedUpPwrActive);
        Assert.Equal(0, PlayerPrefs.GetInt("TimerSpeedUp"));
        Assert.False(GameObject.Find("SpeedUpText") != null);
        // Speed-up ending while speed-down still runs must not put the traffic back to normal; the
        // single Normal comes when the last effect ends.
        Assert.Equal(0, normals);
        Runtime.Run(4f);
        Assert.False(powerUps.SpeedDwnPwrActive);
        Assert.Equal(1, normals);
        Play.NoErrors();
    }

    static Ai_CarHandler OncomingCar(float z)
    {
        // Places an AI car in the player's lane facing 180, so it drives toward the player.
        GameObject car = Object.Instantiate(AiHandler.instance._AiCarPrefab, new Vector3(5f, 0.75f, z), Quaternion.Euler(0f, 180f, 0f));
        return car.GetComponent<Ai_CarHandler>();
    }

    [Fact]
    public void GodModeBlowsUpTrafficForCoinsAndACrashEndsTheRunOnce()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        int coins = DataHandlerScript.instance.GetTotalCoins();
        PlayerPowerUpHandler.instance.OnGodMode();
        Ai_CarHandler victim = OncomingCar(Parent.position.z + 2f);
        Assert.True(Play.Until(() => Time.timeScale < 1f, 2f));
        // Hitting the AI car in god mode slows time to 0.4, pays 10 coins and counts the kill.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal(coins + 10, DataHandlerScript.instance.GetTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("AICarDestroyedinGodMode"));
        Assert.True(Play.Until(() => victim == null, 1.5f));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.True(Play.Until(() => Time.timeScale == 1f, 2.5f));
        Assert.Equal(eGameState.Playing, GameHandler.instance._GameState);

        PlayerPowerUpHandler.instance._bIsInGodMode = false;
        // With god mode off, two cars are placed at the same spot so the crash can happen twice;
        // only one game-over screen may appear, and the player car is hidden.
        OncomingCar(Parent.position.z + 4f);
        OncomingCar(Parent.position.z + 4f);
        Runtime.Run(2f);
        Assert.Equal(eGameState.GameOver, GameHandler.instance._GameState);
        Assert.Single(Object.FindObjectsOfType<GameOverScreen>());
        Assert.False(Play.Car.gameObject.activeInHierarchy);
        Play.NoErrors();
    }
}
