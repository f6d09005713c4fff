/*
 * Checks the AI handler, the ground and pattern pool, and AI cars by starting runs, placing follow
 * cars on chosen junctions and advancing time. The All helper gathers live objects of a type by a
 * predicate, and Unity's == null shows which of them have been destroyed. Cars are usually
 * stopped, or follow cars turned off, so positions and counts depend on what each case sets up.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The endless ground, the pattern pool, traffic, follow cars and the car-destroy power-up.</summary>
public class TrafficTests
{
    static List<T> All<T>(System.Predicate<T> match) where T : Object
    {
        // Every live object of type T that matches the predicate, in a new list.
        return new List<T>(Object.FindObjectsOfType<T>()).FindAll(match);
    }

    [Fact]
    public void AiHandlerCapsCountsAndNamesItsCars()
    {
        Play.ToMenu();
        AiHandler ai = AiHandler.instance;
        // Ai2 maps to the plain AI car prefab, and car names count from 1. In tutorial mode no
        // follow car is made.
        Assert.Same(ai._AiCarPrefab, ai.GetAiCarType(eAiType.Ai2));
        Assert.Equal("AiCar_1", ai.GetAiCarName());
        GameHandler.instance._IsTutorialMode = true;
        Assert.Null(ai.CreateFollowAI());
        GameHandler.instance._IsTutorialMode = false;

        // Only two follow cars are made: the third call returns null and the count stays 2.
        GameObject first = ai.CreateFollowAI(), second = ai.CreateFollowAI();
        Assert.Equal("FollowCar_1", first.name);
        Assert.Equal("FollowCar_2", second.name);
        Assert.Null(ai.CreateFollowAI());
        Assert.Equal(2, ai._FollowAiCount);

        Runtime.Step();
        // OnDestroyCall destroys one car and lowers the count to 1 after a step. The next car is
        // named FollowCar_3 because the name number keeps rising.
        first.GetComponent<Ai_Car>().OnDestroyCall();
        Runtime.Step();
        Assert.True(first == null);
        Assert.Equal(1, ai._FollowAiCount);
        Assert.Equal("FollowCar_3", ai.CreateFollowAI().name);
        // With the count reset to 0 but _CreateFollowAi off, no car is made.
        ai._FollowAiCount = 0;
        ai._CreateFollowAi = false;
        Assert.Null(ai.CreateFollowAI());
        Play.NoErrors();
    }

    /// <summary>Every 7 seconds one follow car more while fewer run than the run time asks for
    /// (2 from 5 s, 3 from 20, 5 from 40, 7 from 60 on), each on a junction over 13 units away;
    /// those whose pattern goes back to the pool leave with it, and new ones come.</summary>
    [Fact]
    public void FollowCarsAppearAsTheRunGoesOn()
    {
        Play.ToMenu();
        // Traffic is off, the cap is 10 and the follow prefab's speed is 0, so cars stay where
        // they spawn. The player's speed is zeroed right after Play so distances stay fixed.
        AiHandler.instance._CreateAi = false;
        AiHandler.instance._NoOfFollowAi = 10;
        AiHandler.instance._FollowAiCarPrefab.GetComponent<Ai_Car>()._CarMovementValues._SpeedOfCar = 0f;
        Player.Click("PlayButton");
        PlayerCarController.instance._CarMovementValues._SpeedOfCar = 0f;
        int[] expected = { 1, 2, 2, 3, 3, 4, 5, 5, 6, 7, 7, 7 };
        List<int> counts = new List<int>();
        for (int pass = 1; pass <= expected.Length; pass++)
        {
            // Each pass runs to the absolute time pass*7 + 3.3 s (10.3, 17.3, 24.3, ...), so every
            // sample falls 3.3 s after a multiple of 7 however long earlier steps took. Across
            // passes the count rises by at most one, up to 7.
            Runtime.Run(pass * 7f + 3.3f - Time.time);
            counts.Add(AiHandler.instance._FollowAiCount);
        }
        Assert.Equal(expected, counts.ToArray());
        Vector3 player = Play.Car.position;
        List<Ai_FollowCarHandler> cars = All<Ai_FollowCarHandler>(c => true);
        Assert.Equal(7, cars.Count);
        // All 7 follow cars are more than 13 units from the player.
        Assert.All(cars, c => Assert.True((c.transform.position - player).magnitude > 13f));

        // Cars whose segment lies below z = -10 are picked. Moving the player 20 units forward
        // makes them destroyed within 1.1 s, and the count drops by as many.
        List<Ai_FollowCarHandler> behind = cars.FindAll(c => c._CurrentSegment.transform.position.z < -10f);
        Assert.NotEmpty(behind);
        Play.Car.parent.position += new Vector3(0f, 0f, 20f);
        Runtime.Run(1.1f);
        Assert.All(behind, c => Assert.True(c == null));
        Assert.Equal(7 - behind.Count, AiHandler.instance._FollowAiCount);
        Assert.Equal(7 - behind.Count, All<Ai_FollowCarHandler>(c => true).Count);
        // 7 s later one more car has been made, giving 8 minus those removed.
        Runtime.Run(7f);
        Assert.Equal(8 - behind.Count, AiHandler.instance._FollowAiCount);
        Play.NoErrors();
    }

    [Fact]
    public void AFollowCarTakesTheExitTowardThePlayer()
    {
        // The follow cap is set to 1. The player drives until z passes 6 and is then stopped.
        Play.StartRun(() => AiHandler.instance._NoOfFollowAi = 1);
        Assert.True(Play.Until(() => Play.Car.position.z > 6f, 2f));
        PlayerCarController.instance._CarMovementValues._SpeedOfCar = 0f;
        JunctionHandler start = All<JunctionHandler>(j => j.transform.position == new Vector3(-5f, 0f, -5f))[0];
        // A follow car placed on the junction at (-5, 0, -5) heading up turns right at (-5, 0.75,
        // 5).
        Ai_FollowCarHandler car = AiHandler.instance.CreateFollowAI().GetComponent<Ai_FollowCarHandler>();
        car.SetInitialPositionAndDir(new WayPoint { _WayPoint = start.transform, _TurnToTake = eTurnToTake.IsUp }, start._CurrentSegment);
        Assert.True(Play.Until(() => car._CarMovementType != eCarMovementType.MovingUp, 5f));
        Assert.Equal(eCarMovementType.MovingRight, car._CarMovementType);
        Assert.Equal(new Vector3(-5f, 0.75f, 5f), car.transform.position);

        // Speed-up gives it 6 and freeze gives 0. Back at normal speed it ends the run within 8 s,
        // and the follow count stays 1.
        AiHandler.instance.SpeedUpEvent();
        Assert.Equal(6f, car._CarMovementValues._SpeedOfCar);
        AiHandler.instance.EnemyFreezEvent();
        Assert.Equal(0f, car._CarMovementValues._SpeedOfCar);
        AiHandler.instance.AiCarNormalEvent();
        Assert.True(Play.Until(() => GameHandler.instance._GameState == eGameState.GameOver, 8f));
        Assert.Equal(1, AiHandler.instance._FollowAiCount);
        Play.NoErrors();
    }

    /// <summary>A route's car turns at each of its junctions onto the next road, in its loop, smoothly
    /// while visible and at once when not.</summary>
    [Fact]
    public void TrafficFollowsItsRouteRoundAndRound()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        PlayerCarController.instance._CarMovementValues._SpeedOfCar = 0f;
        List<Ai_CarHandler> traffic = All<Ai_CarHandler>(c => true);
        int routes = 0;
        foreach (GameObject pattern in PatternPoolHandler.instance._PatternsPlaced)
            routes += pattern.GetComponent<SegmentHandler>()._WayPatterns.Count;
        Assert.Equal(routes, traffic.Count);
        Assert.Contains(traffic, c => c.name == "AiCar_" + routes);

        // A 5-waypoint route car faces 90, 0, 270, 180, then 90 and 0 after successive turns.
        // After each turn it sits 5 units from the segment origin across its heading: |x| for
        // headings 0 and 180, |z| otherwise.
        Ai_CarHandler car = traffic.Find(c => c._WayPoints.Count == 5);
        Vector3 origin = car._CurrentSegment.transform.position;
        float[] headings = { 90f, 0f, 270f, 180f, 90f, 0f };
        bool sawTurning = false;
        for (int turn = 0; turn < headings.Length; turn++)
        {
            // From turn 3 the renderer is off, and the car must turn with no frame in Turning.
            // While it is visible, at least one of the first three turns must take over 10 Turning
            // frames.
            if (turn == 3) car.GetComponent<Renderer>().enabled = false;
            eCarMovementType before = car._CarMovementType;
            int frames = 0;
            Assert.True(Play.Until(() => { if (car._AiCarState == eAiCarState.Turning) frames++; return car._CarMovementType != before && car._AiCarState == eAiCarState.Moving; }, 8f), "turn " + turn);
            if (turn < 3) sawTurning |= frames > 10;
            else Assert.Equal(0, frames);
            Assert.Equal(headings[turn], car.transform.eulerAngles.y, 2);
            Vector3 local = car.transform.position - origin;
            if (headings[turn] == 0f || headings[turn] == 180f) Assert.Equal(5f, Mathf.Abs(local.x), 2);
            else Assert.Equal(5f, Mathf.Abs(local.z), 2);
        }
        Assert.True(sawTurning);

        WayPattern route = car._CurrentSegment._WayPatterns[0];
        // A route made of only the first waypoint yields a new car. After 2 s it is Moving at x =
        // -5 from the origin and 1 to 3 units below it in z.
        WayPattern single = new WayPattern { _WayPoints = { route._WayPoints[0] }, _InitialTurn = route._InitialTurn, _StartPosition = route._StartPosition, _FinalPosition = route._FinalPosition };
        car._CurrentSegment.CreateAiCarInTutorialEvent(new List<WayPattern> { single }, 0);
        Transform straight = GameObject.Find("AiCar_" + (routes + 1)).transform;
        Runtime.Run(2f);
        Assert.Equal(eAiCarState.Moving, straight.GetComponent<Ai_CarHandler>()._AiCarState);
        Assert.Equal(-5f, straight.position.x - origin.x, 2);
        Assert.InRange(straight.position.z - origin.z, -3f, -1f);
        Play.NoErrors();
    }

    /// <summary>
    /// Crossing onto the tile above moves the row below it to the top; only those three tiles get new
    /// patterns, and their old ones go back to the pool without their traffic, coins and box.
    /// </summary>
    [Fact]
    public void TheGroundMovesOnAndRenewsOnlyTheMovedTiles()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        GroundPoolHandler ground = Object.FindObjectsOfType<GroundPoolHandler>()[0];
        GameObject[] before = new GameObject[9];
        for (int i = 0; i < 9; i++) before[i] = ground._Grounds[i]._GeneratedPattern;
        // Tiles 2, 5 and 8 are the row that will move. Their cars, and the coins and boxes below z
        // = -10, are recorded.
        List<SegmentHandler> leaving = new List<SegmentHandler> { before[2].GetComponent<SegmentHandler>(), before[5].GetComponent<SegmentHandler>(), before[8].GetComponent<SegmentHandler>() };
        List<Ai_CarHandler> oldTraffic = All<Ai_CarHandler>(c => leaving.Contains(c._CurrentSegment));
        List<Transform> oldPickups = All<Transform>(t => (t.name == "Coin(Clone)" || t.name == "MysteryBox(Clone)") && t.position.z < -10f);
        Assert.NotEmpty(oldTraffic);
        Assert.NotEmpty(oldPickups);

        Assert.True(Play.Until(() => ground._CurrentGround == ground._Grounds[1], 4f));
        // Once the car is on tile 1, tile i takes x from column[i / 3] and z from column[i % 3],
        // except tiles with i % 3 == 2, which go to z = 40. For example tile 5 goes to (20, 0, 40)
        // and tile 4 stays at (20, 0, 20). Patterns sit on their tiles, and only the moved tiles
        // get new ones.
        int[] column = { 0, 20, -20 };
        for (int i = 0; i < 9; i++)
        {
            Vector3 at = ground._Grounds[i]._Ground.position;
            Assert.Equal(new Vector3(column[i / 3], 0f, i % 3 == 2 ? 40f : column[i % 3]), at);
            Assert.Equal(at, ground._Grounds[i]._GeneratedPattern.transform.position);
            if (i % 3 != 2) Assert.Same(before[i], ground._Grounds[i]._GeneratedPattern);
        }
        // The recorded traffic and pickups are destroyed, new coins exist above z = 30, and the
        // pool still totals 9.
        Assert.All(oldTraffic, c => Assert.True(c == null));
        Assert.All(oldPickups, t => Assert.True(t == null));
        Assert.NotEmpty(All<Transform>(t => t.name == "Coin(Clone)" && t.position.z > 30f));
        Assert.Equal(9, PatternPoolHandler.instance._PatternsPlaced.Count + PatternPoolHandler.instance._PatternsInPool.Count);
        Play.NoErrors();
    }

    [Fact]
    public void TheCarDestroyPowerUpBlowsUpEveryCarOnce()
    {
        Play.StartRun(() => AiHandler.instance._CreateFollowAi = false);
        PlayerCarController.instance._CarMovementValues._SpeedOfCar = 0f;
        // Follow cars are turned back on only to make one by hand at (-5, 0, 5), so more than 2 AI
        // cars exist.
        AiHandler.instance._CreateFollowAi = true;
        JunctionHandler junction = All<JunctionHandler>(j => j.transform.position == new Vector3(-5f, 0f, 5f))[0];
        AiHandler.instance.CreateFollowAI().GetComponent<Ai_Car>().SetInitialPositionAndDir(new WayPoint { _WayPoint = junction.transform, _TurnToTake = eTurnToTake.IsUp }, junction._CurrentSegment);
        Runtime.Step();
        int cars = All<Ai_Car>(c => true).Count;
        Assert.True(cars > 2);

        // Car destroy slows time to 0.4. After 0.6 s no AI car is left, there is one explosion per
        // car, the follow count is 0, and the time scale is back to 1 within 2.1 s.
        PlayerPowerUpHandler.instance.AiCarDestroy();
        Assert.Equal(0.4f, Time.timeScale);
        Runtime.Run(0.6f);
        Assert.Empty(All<Ai_Car>(c => true));
        Assert.Equal(cars, All<Destroy>(d => d.name == "Explosion(Clone)").Count);
        Assert.Equal(0, AiHandler.instance._FollowAiCount);
        Assert.True(Play.Until(() => Time.timeScale == 1f, 2.1f));
        Play.NoErrors();
    }
}
