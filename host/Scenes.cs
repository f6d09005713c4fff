/*
 * Builds the objects of the game's two scenes in code and hands them to Runtime: Register maps
 * scene 0 to BuildLoadingScene and scene 1 to BuildGameScene. The game-scene builder creates the
 * handlers, then the prefabs they need, and wires every reference directly, so nothing is looked
 * up by name afterwards. Several objects are shared across those references: the GameDataHandler,
 * the ground pool and the explosion effect reach the car, the AI cars, the GUI and the tutorial.
 * The small helpers make, hide, collide, label and wire objects, and set private fields through
 * reflection. TutorialMode is read only while scene 1 is being built.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's two scene files hold, built in code. Scene 0 starts the native side and opens
/// scene 1; scene 1 holds the handlers, the sounds, the player's car, the ground tiles and, as
/// prefabs, the screens, road patterns, cars, pickups and effects. Art is a blank placeholder: an
/// empty object, or a box collider where the game needs one.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each layer is used twice: as GameObject.layer and as a bit mask 1 &lt;&lt; layer. For
    /// example, ObstacleLayer 10 gives mask 1024 for the car's forward check, JunctionLayer 9 gives
    /// 512 and GroundLayer 8 gives 256.
    /// </summary>
    public const int GroundLayer = 8, JunctionLayer = 9, ObstacleLayer = 10, AiCarLayer = 11, PlayerLayer = 12;

    /// <summary>Grid cell size and the position multipliers of the eight neighbours of a tile.</summary>
    const int TileSize = 20;
    /// <summary>
    /// The offsets (dx, dz) run row by row and skip (0, 0). The same index k is used for
    /// _PositionMultipliers and for each tile's _AdjacentGrounds, so entry k of both lists refers
    /// to the same direction.
    /// </summary>
    static readonly int[,] Neighbours = { { -1, -1 }, { 0, -1 }, { 1, -1 }, { -1, 0 }, { 1, 0 }, { -1, 1 }, { 0, 1 }, { 1, 1 } };

    /// <summary>The game scene's saved value of GameHandler._IsTutorialMode: each load of scene 1
    /// plays the tutorial from the menu's Play button while it is set.</summary>
    public static bool TutorialMode;

    /// <summary>
    /// Player.Launch calls this after Runtime.Reset and before Runtime.LoadScene(0), so both
    /// builders are registered again on every launch.
    /// </summary>
    public static void Register()
    {
        Runtime.RegisterScene(0, BuildLoadingScene);
        Runtime.RegisterScene(1, BuildGameScene);
    }

    #region Helpers

    /// <summary>
    /// The position is applied after SetParent(parent, false), so x, y and z are local to the
    /// parent, or world coordinates when parent is null. Every object in both scenes is created
    /// through this helper.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the same object so that hidden parts can be made and assigned in one expression.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    static void SetField(object target, string field, object value)
    {
        // GetField with Instance | NonPublic finds only non-public instance fields declared on the
        // runtime type itself. A wrong name, or a field declared on a base class, makes GetField
        // return null, and SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The layer is always assigned, so omitting it puts the object on layer 0. The tag is set only
    /// when one is given. The collider is returned so that callers can move its center.
    /// </summary>
    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, string tag = null, int layer = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        if (tag != null) go.tag = tag;
        go.layer = layer;
        return box;
    }

    /// <summary>
    /// Labels default to empty text. Player.ShowScreen prints only non-empty texts, so these labels
    /// stay out of the show output until the game writes into them.
    /// </summary>
    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A label with the countdown label as its first child, as the power-up texts are.</summary>
    static Text LabelWithTimer(Transform parent, string name, string text, bool active = true)
    {
        // The timer child is created right after the label and before anything else is added under
        // it, which makes it child 0. Passing active false hides both the label and its timer.
        Text label = Label(parent, name, text);
        Label(label.transform, name + "Time", "0");
        label.gameObject.SetActive(active);
        return label;
    }

    /// <summary>A screen button: OnSelectedEvent of its screen tells it by name.</summary>
    static GameObject Item(Transform parent, string name)
    {
        // Player.Click reaches buttons through GameObject.Find by name. When two active screens
        // hold the same name (ShopButton, PowerUpsBtn, BackButton and others recur), only one of
        // them is clicked.
        GameObject go = Make(name, parent);
        go.AddComponent<Button>();
        go.AddComponent<GUIItem>();
        return go;
    }

    static GameObject[] Items(Transform parent, params string[] names)
    {
        // The array keeps the order of names, so callers can index it, for example items[0] for
        // the first button.
        GameObject[] items = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++) items[i] = Item(parent, names[i]);
        return items;
    }

    static AnimationWithCurves CurveAnimation(Transform parent, string name)
    {
        // The Y curve rises from 0 to 0.3 at the halfway time and falls back to 0 at time 1. The
        // component starts disabled.
        AnimationWithCurves animation = Make(name, parent).AddComponent<AnimationWithCurves>();
        animation._YCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.3f), new Keyframe(1f, 0f));
        animation.enabled = false;
        return animation;
    }

    static AudioClip[] Clips(params string[] names)
    {
        // Clips are created in the order of the names given.
        AudioClip[] clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++) clips[i] = new AudioClip(names[i]);
        return clips;
    }

    /// <summary>
    /// A new array is returned on each call, so the five upgrade lines in Shop never share one.
    /// Each has five entries, matching the five level objects that Levels makes and the five
    /// upgrade buttons.
    /// </summary>
    static int[] Costs() { return new[] { 100, 300, 500, 1000, 1500 }; }

    #endregion

    #region Scene 0

    static void BuildLoadingScene()
    {
        // The ads handler and the external interface handler share one object. The build type
        // chosen here is the one that Settings' doc comment ties to the microphone opt-out panel.
        GameObject external = Make("ExternalInterfaceHandler", null);
        external.AddComponent<AdsHandler>()._fAdsDisplayInterval = 30f;
        external.AddComponent<ExternalInterfaceHandler>().BuildType = eEXTERNAL_Build_Type.FreeWithAlphonso;
        // The Loading component stands alone on its own object in scene 0.
        Make("Loading", null).AddComponent<Loading>();
    }

    #endregion

    #region Scene 1

    static void BuildGameScene()
    {
        // The data, screen and event handlers come first. Objects built later receive their
        // references by direct assignment.
        Make("DataHandler", null).AddComponent<DataHandlerScript>();
        Make("GameScreenHandler", null).AddComponent<GameScreenHandler>();
        Make("EventSystem", null).AddComponent<EventSystem>();
        BuildSounds();

        GameHandler gameHandler = Make("GameHandler", null).AddComponent<GameHandler>();
        // The flag is copied when the scene is built, so setting Scenes.TutorialMode affects only
        // the next load of scene 1.
        gameHandler._IsTutorialMode = TutorialMode;
        GameDataHandler gameData = Make("GameDataHandler", null).AddComponent<GameDataHandler>();

        // A single explosion prefab is shared by the player car and both AI car prefabs. Its
        // Destroy component gets 1.5 as _fDelay, the Smoke effect as mEffect and 0.5 as the
        // instantiate delay.
        GameObject explosion = Effect("Explosion", 1.5f);
        explosion.GetComponent<Destroy>().mEffect = Effect("Smoke", 1f);
        explosion.GetComponent<Destroy>()._fObjectInstantiateDelay = 0.5f;
        Make("Debris", explosion.transform).AddComponent<CarExplosionEffect>();

        AiHandler aiHandler = Make("AiHandler", null).AddComponent<AiHandler>();
        // Both AI car prefabs get the shared explosion. All four creation flags are on, and two
        // follow cars are requested.
        aiHandler._AiCarPrefab = AiCar(explosion);
        aiHandler._FollowAiCarPrefab = FollowCar(explosion);
        aiHandler._CoinPrefab = Coin();
        aiHandler._MysteryBoxPrefab = MysteryBox();
        aiHandler._CreateAi = aiHandler._CreateFollowAi = aiHandler._CreateMagicBox = aiHandler._CreateCollectables = true;
        aiHandler._NoOfFollowAi = 2;

        // The ground pool is built before the car, because BuildCar hands it to the GroundChecker.
        // The pattern pool sits at y = -100, the same height at which Pooled places its patterns.
        GroundPoolHandler groundPool = BuildGrounds();
        PatternPoolHandler patternPool = Make("PatternPoolHandler", null, 0f, -100f, 0f).AddComponent<PatternPoolHandler>();
        // Three patterns with three copies each make nine pooled patterns, as many as there are
        // ground tiles.
        patternPool._PlatformToGeneratePrefab = new List<PatternObj>
        {
            new PatternObj { _PatternObj = PatternLoop(), _NoOfPatternsToBeCreated = 3 },
            new PatternObj { _PatternObj = PatternShuttle(), _NoOfPatternsToBeCreated = 3 },
            new PatternObj { _PatternObj = PatternDeadEnd(), _NoOfPatternsToBeCreated = 3 },
        };
        // InitGround does not go through Pooled, so it stays wherever Runtime.Prefab placed it
        // rather than at y = -100.
        patternPool._InitGrounds = new List<PatternObj> { new PatternObj { _PatternObj = InitGround() } };
        patternPool._TutorialPrefabs = TutorialPatterns();

        // The start road sits at x = 5, the same x as the car body and as the right-hand road of
        // every pattern. The car therefore begins on a path.
        PathHandler startRoad = Make("StartRoad", null, 5f, 0f, 0f).AddComponent<PathHandler>();
        PlayerCarController car = BuildCar(groundPool, gameData, explosion, startRoad);

        Ai_Generator generator = Make("Ai_Generator", null).AddComponent<Ai_Generator>();
        generator.sGameDataHandler = gameData;
        // The field is private, so it is set through SetField. The mask value is 1 << 9 = 512.
        SetField(generator, "mJunctionLayer", (LayerMask)(1 << JunctionLayer));

        // The tutorial handler shares the ground pool with the car's GroundChecker.
        Make("TutorialHandler", null).AddComponent<TutorialHandler>().sGroundPoolHandler = groundPool;
        Make("AChievementHandler", null).AddComponent<AChievementHandler>();

        // ScreenManager starts empty. Player.Show lists its active children as the open screens.
        GuiHandler gui = Make("GuiHandler", null).AddComponent<GuiHandler>();
        gui._ScreenManager = Make("ScreenManager", null).transform;
        gui._ScrGameDataHandler = gameData;
        // GuiHandler receives the screen prefabs in this order. The two settings panels differ
        // only in whether MicOptions is active, and Help takes gui so that its back button can be
        // wired to it.
        gui._ScreenPrefabs = new[] { MainMenu(), LoadingScreen(), GamePlay(), Pause(), GameOver(), Settings("SettingPanel", true), Settings("SettingPanelNormal", false), Shop(), Help(gui) };
    }

    static void BuildSounds()
    {
        // Sound is a parent with two children, each with its own AudioSource: one plays effect
        // clips and the other plays music.
        GameObject sound = Make("Sound", null);
        GameObject sounds = Make("GameSounds", sound.transform);
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<GameSoundsScript>().GameSound = Clips("ButtonClick", "Coin", "CarBlast", "PowerUp");
        GameObject music = Make("BGMusic", sound.transform);
        music.AddComponent<AudioSource>();
        music.AddComponent<BG_MusicScript>().GameSound = Clips("GameMusic", "MenuMusic");
        // BGMusic carries two scripts: BG_MusicScript with the game and menu music clips, and
        // AudioHandler with a separate background clip.
        music.AddComponent<AudioHandler>().BGSound = new AudioClip("Background");
    }

    /// <summary>
    /// Nine tiles on a 3 by 3 grid that wraps: a tile's neighbour in a direction is the tile one step
    /// further that way, counted modulo 3, so moving the neighbours around any tile keeps the grid.
    /// </summary>
    static GroundPoolHandler BuildGrounds()
    {
        // The tiles are stored in index order i = 0 to 8, and this index drives both their
        // positions and their neighbour links below.
        GroundPoolHandler pool = Make("GroundPoolHandler", null).AddComponent<GroundPoolHandler>();
        Transform[] tiles = new Transform[9];
        // Index 0 maps to offset 0, 1 to +1 and 2 to -1, so adding a step modulo 3 to an index
        // moves the offset the same way. For example, index 2 (offset -1) plus -1 gives index 1
        // (offset +1), which is the wrap.
        int[] offset = { 0, 1, -1 };
        for (int i = 0; i < 9; i++)
        {
            // i / 3 chooses the x offset and i % 3 chooses the z offset. For example, i = 0 is at
            // (0, 0), i = 1 at (0, 20) and i = 5 at (20, -20).
            GameObject tile = Make("GroundSegment" + (i + 1), null, offset[i / 3] * TileSize, 0f, offset[i % 3] * TileSize);
            // The box is 20 by 1 by 20 with its center 0.5 down, so it spans y from -1 to 0 and
            // its top face is the road surface at y = 0.
            Box(tile, TileSize, 1f, TileSize, false, null, GroundLayer).center = new Vector3(0f, -0.5f, 0f);
            tiles[i] = tile.transform;
        }
        for (int k = 0; k < 8; k++) pool._PositionMultipliers.Add(new Vector2(Neighbours[k, 0], Neighbours[k, 1]));
        for (int i = 0; i < 9; i++)
        {
            GroundPart part = new GroundPart { _Ground = tiles[i], _AdjacentGrounds = new List<Transform>(), _IsInitialGround = i == 0 };
            for (int k = 0; k < 8; k++)
                part._AdjacentGrounds.Add(tiles[(i / 3 + Neighbours[k, 0] + 3) % 3 * 3 + (i % 3 + Neighbours[k, 1] + 3) % 3]);
            pool._Grounds.Add(part);
        }
        // Tile 0, at the origin, is the only one marked initial, and it also starts as the current
        // ground.
        pool._CurrentGround = pool._Grounds[0];
        pool._DistanceMagnitude = TileSize;
        // TutGround1 is at the origin, TutGround2 one tile up at z = 20, and the rest step 20 to
        // the left in x. A pattern road at local z = -5 on a tile at z = 20 lies at world z = 15,
        // the row the tutorial turns onto.
        pool.mTutGround1 = Make("TutGround1", null, 0f, 0f, 0f).transform;
        pool.mTutGround2 = Make("TutGround2", null, 0f, 0f, 20f).transform;
        pool.mTutGround3 = Make("TutGround3", null, -20f, 0f, 20f).transform;
        pool.mTutGround4 = Make("TutGround4", null, -40f, 0f, 20f).transform;
        pool.mTutGround5 = Make("TutGround5", null, -60f, 0f, 20f).transform;
        return pool;
    }

    static PlayerCarController BuildCar(GroundPoolHandler groundPool, GameDataHandler gameData, GameObject explosion, PathHandler startRoad)
    {
        // The hierarchy is Car, then Player_Car, then "mini cooper new", then MiniCooperBody. The
        // GroundChecker sits on Player_Car, while the collider and most scripts sit on the body.
        GameObject playerCar = Make("Player_Car", Make("Car", null).transform);
        // The local position (5, 0.75, -1) puts the car on the x = 5 road at the 0.75 height that
        // AI cars, walls and route points also use.
        GameObject parent = Make("mini cooper new", playerCar.transform, 5f, 0.75f, -1f);
        GameObject body = Make("MiniCooperBody", parent.transform);
        Box(body, 1f, 1f, 2f, false, "Player", PlayerLayer);
        // RayCheck is 0.9 ahead of the body's center, just inside its 2-long box.
        Transform rayCheck = Make("RayCheck", body.transform, 0f, 0f, 0.9f).transform;
        // The material must be assigned here, because ChangeMaterial later takes it as DefaultCar.
        body.AddComponent<MeshRenderer>().material = new Material("DefaultCar");

        Transform[] tyres = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // i % 2 chooses the side (x -0.5 or 0.5) and i < 2 chooses front or back (z 0.6 or
            // -0.6). Tyre1 and Tyre2 are the front pair, and Tyre3 and Tyre4 are the rear pair.
            GameObject tyre = Make("Tyre" + (i + 1), body.transform, i % 2 == 0 ? -0.5f : 0.5f, -0.3f, i < 2 ? 0.6f : -0.6f);
            CRotate spin = tyre.AddComponent<CRotate>();
            spin._IsRotating = true;
            spin._AxisToRotate = new Vector3(1f, 0f, 0f);
            spin._SpeedToRotate = 10f;
            // The spin is fully configured but disabled, so tyres do not turn until something
            // enables CRotate.
            spin.enabled = false;
            tyre.AddComponent<TyreHandler>();
            tyre.AddComponent<Rigidbody>().isKinematic = true;
            Box(tyre, 0.3f, 0.3f, 0.3f, false);
            tyres[i] = tyre.transform;
        }

        GameObject camera = Make("CameraTrail", null, 5f, 8f, -11f);
        // MainCamera must exist before GetChild(0) below, and it is the trail's only child at that
        // point.
        Make("MainCamera", camera.transform);
        CameraHandler cameraHandler = camera.AddComponent<CameraHandler>();
        cameraHandler._PlayerCar = body.transform;
        cameraHandler._CameraObj = camera.transform.GetChild(0);

        PlayerPowerUpHandler powerUps = body.AddComponent<PlayerPowerUpHandler>();
        powerUps._gParticleForGodModeCollision = Effect("GodModeBlast", 1f);
        powerUps._ScrGameDataHandler = gameData;

        PlayerCarController controller = body.AddComponent<PlayerCarController>();
        // _DetectableLayers is 1 << 10 = 1024, so the forward check hits only walls.
        // _SwipeThreshold is 50, while Player.Swipe drags 100 pixels per frame and 200 in total.
        controller._CarMovementValues = new CarMovementValues
        {
            _RayCheckingObj = rayCheck,
            _IsCollisionDetected = true,
            _SpeedOfCar = 6f,
            _SpeedToChangeLane = 0.05f,
            _SpeedWhileTakingTurn = 0.06f,
            _SpeedToMoveInTurningDirection = 0.1f,
            _CheckingDistance = 2f,
            _DetectableLayers = 1 << ObstacleLayer,
            _CheckingDistanceForJunction = 1.5f,
            _SwipeThreshold = 50,
        };
        // The car starts moving up in Lane1 on the start road, consistent with its position on x =
        // 5.
        controller._CarMovementType = eCarMovementType.MovingUp;
        controller._CarPositionType = eCarPositionType.OnPath;
        controller._LaneState = eLaneState.Lane1;
        controller._CurrentPathHandler = startRoad;
        controller._Tyres = tyres;
        controller.sCameraHandler = cameraHandler;
        controller._ParticleAtCollision = explosion;
        controller._ParticleAtMovement = Inactive(Make("MovementParticles", body.transform));
        controller._rendrerCamera = Inactive(Make("RenderCamera", body.transform));
        controller._PlayerPowerUpHandler = powerUps;
        controller._GameDataHandler = gameData;
        body.AddComponent<PlayerLaneController>();
        body.AddComponent<PlayerTurnController>();

        PlayerCollisionHandler collisions = body.AddComponent<PlayerCollisionHandler>();
        collisions._GameDataHandler = gameData;
        collisions._PlayerPowerUpHandler = powerUps;
        collisions.CoinEffect = CoinBurst();

        PowerUpShield shield = body.AddComponent<PowerUpShield>();
        shield.GodShield = Make("GodShield", body.transform);
        shield.SpeedShield1 = Inactive(Make("SpeedShield1", body.transform));
        shield.SpeedShield2 = Inactive(Make("SpeedShield2", body.transform));
        shield.Crown = Inactive(Make("Crown", body.transform));
        shield.RedImage = new Material("RedImage");
        shield.BlueImage = new Material("BlueImage");

        ChangeMaterial materials = body.AddComponent<ChangeMaterial>();
        // This reads the material assigned to the body's renderer above, so that statement has to
        // come first.
        materials.DefaultCar = body.GetComponent<MeshRenderer>().material;
        materials.RedCar = new Material("RedCar");
        materials.blueCar = new Material("BlueCar");
        materials.BlackCar = new Material("BlackCar");
        materials.WhiteCar = new Material("WhiteCar");

        GroundChecker groundChecker = playerCar.AddComponent<GroundChecker>();
        groundChecker.sGroundPoolHandler = groundPool;
        groundChecker._RayCheckingObj = body.transform;
        // 1 << 8 = 256: the ground check sees only the tiles' colliders.
        groundChecker._DetectableLayers = 1 << GroundLayer;
        return controller;
    }

    #endregion

    #region Cars, pickups and effects

    static GameObject Effect(string name, float lifetime)
    {
        // Every effect gets a Destroy component whose _fDelay is the lifetime given, for example 2
        // for CoinBurst.
        GameObject effect = Runtime.Prefab(name);
        effect.AddComponent<Destroy>()._fDelay = lifetime;
        return effect;
    }

    static GameObject AiCar(GameObject explosion)
    {
        GameObject car = Runtime.Prefab("AiCar");
        car.transform.position = new Vector3(0f, 0.75f, 0f);
        // AI cars use trigger boxes tagged AiCar on layer 11, not on the obstacle layer, so they
        // are outside the player's 1024 mask. Their speed of 3 is half of the player's 6.
        Box(car, 1f, 1f, 2f, true, "AiCar", AiCarLayer);
        Ai_CarHandler handler = car.AddComponent<Ai_CarHandler>();
        handler._CarMovementValues = new CarMovementValues { _SpeedOfCar = 3f, _SpeedWhileTakingTurn = 3f };
        handler._ParticleAtCollision = explosion;
        // The private renderer field is pointed at the MeshRenderer added in the same statement.
        SetField(handler, "mCarRenderer", car.AddComponent<MeshRenderer>());
        return car;
    }

    static GameObject FollowCar(GameObject explosion)
    {
        GameObject car = Runtime.Prefab("FollowCar");
        car.transform.position = new Vector3(0f, 0.75f, 0f);
        Box(car, 1f, 1f, 2f, true, "AiCar", AiCarLayer);
        // The follow car gets a renderer but no field refers to it.
        car.AddComponent<MeshRenderer>();
        Ai_FollowCarHandler handler = car.AddComponent<Ai_FollowCarHandler>();
        handler._CarMovementValues = new CarMovementValues { _SpeedOfCar = 3f };
        handler._ParticleAtCollision = explosion;
        return car;
    }

    static GameObject Coin()
    {
        GameObject coin = Runtime.Prefab("Coin");
        // The coin's trigger is tagged Collectables and left on layer 0.
        Box(coin, 1f, 1f, 1f, true, "Collectables");
        coin.AddComponent<RotationScript>();
        return coin;
    }

    /// <summary>The six power-ups in the order of PlayerPowerUpHandler.PowerUpSelector.</summary>
    static GameObject MysteryBox()
    {
        // The box root has no collider. Each of the six children carries its own trigger, tagged
        // with its own name.
        GameObject box = Runtime.Prefab("MysteryBox");
        PowerScript power = box.AddComponent<PowerScript>();
        string[] tags = { "CoinCluster", "SpeedUp", "SpeedDown", "Freezer", "CarDestroy", "GodMode" };
        power.Powerups = new GameObject[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            // Each power-up object is named and tagged with the same string, for example a child
            // named and tagged Freezer.
            power.Powerups[i] = Make(tags[i], box.transform);
            Box(power.Powerups[i], 1f, 1f, 1f, true, tags[i]);
        }
        Make("Pointer", box.transform).AddComponent<AnimationManual>();
        return box;
    }

    static GameObject CoinBurst()
    {
        GameObject burst = Effect("CoinBurst", 2f);
        PowerUpCoinEffect effect = burst.AddComponent<PowerUpCoinEffect>();
        // Three kinematic coins form the burst's children, in creation order.
        effect._Child = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject coin = Make("BurstCoin" + (i + 1), burst.transform);
            coin.AddComponent<Rigidbody>().isKinematic = true;
            effect._Child[i] = coin.transform;
        }
        return burst;
    }

    #endregion

    #region Road patterns

    /// <summary>
    /// A 20 by 20 pattern on the road grid shared by every tile: roads at x = -5 and 5 and at z = -5
    /// and 5, with junctions where they cross. Junctions come in the order (-5,-5), (5,-5), (5,5),
    /// (-5,5).
    /// </summary>
    static GameObject RoadGrid(string name, out JunctionHandler[] junctions)
    {
        // Every road grid starts from a root carrying the segment handler and two waypoint lists
        // that the patterns fill later.
        GameObject root = Runtime.Prefab(name);
        SegmentHandler segment = root.AddComponent<SegmentHandler>();
        segment._CoinWayPoints = root.AddComponent<CoinWayPoints>();
        segment._MagicBoxWayPoints = root.AddComponent<MagicBoxWayPoints>();
        PathHandler[] vertical = new PathHandler[2], horizontal = new PathHandler[2];
        for (int i = 0; i < 2; i++)
        {
            // PathV1 is the road at x = -5 and PathV2 the one at x = 5. Likewise PathH1 is at z =
            // -5 and PathH2 at z = 5. Only the horizontal roads get an explicit path type.
            vertical[i] = Make("PathV" + (i + 1), root.transform, i == 0 ? -5f : 5f, 0f, 0f).AddComponent<PathHandler>();
            horizontal[i] = Make("PathH" + (i + 1), root.transform, 0f, 0f, i == 0 ? -5f : 5f).AddComponent<PathHandler>();
            horizontal[i]._PathType = ePathType.Horizontal;
            vertical[i]._CurrentSegmentHandler = horizontal[i]._CurrentSegmentHandler = segment;
        }
        junctions = new JunctionHandler[4];
        // Each row gives the index of the vertical road (x) and the horizontal road (z) that meet
        // there. For example, row {1, 0} is Junction2 at (5, -5), joining PathV2 and PathH1.
        int[,] at = { { 0, 0 }, { 1, 0 }, { 1, 1 }, { 0, 1 } };
        for (int j = 0; j < 4; j++)
        {
            GameObject go = Make("Junction" + (j + 1), root.transform, at[j, 0] == 0 ? -5f : 5f, 0f, at[j, 1] == 0 ? -5f : 5f);
            // The 2 by 2 by 2 trigger has its center lifted by 1, so it spans y from 0 to 2 and
            // covers the car at 0.75.
            Box(go, 2f, 2f, 2f, true, "Junction", JunctionLayer).center = new Vector3(0f, 1f, 0f);
            JunctionHandler junction = go.AddComponent<JunctionHandler>();
            // Up and down both follow the vertical road through the junction, and left and right
            // both follow the horizontal one.
            junction._UpPath = junction._DownPath = vertical[at[j, 0]];
            junction._RightPath = junction._LeftPath = horizontal[at[j, 1]];
            junction._CurrentSegment = segment;
            junctions[j] = junction;
        }
        return root;
    }

    static void Points(List<Vector3> points, params float[] xz)
    {
        // Values are read in x, z pairs at height 0.75. For example, (-2, -5, 0, -5) adds two
        // points.
        for (int i = 0; i < xz.Length; i += 2) points.Add(new Vector3(xz[i], 0.75f, xz[i + 1]));
    }

    static void Wall(Transform parent, float x, float z)
    {
        // The wall is 2 wide, 2 high and 1 deep on layer 10, so the player car's 1024 mask detects
        // it.
        Box(Make("Wall", parent, x, 0.75f, z), 2f, 2f, 1f, false, null, ObstacleLayer);
    }

    /// <summary>An AI route: its car starts at (x, z) heading initial and drives through the points.</summary>
    static WayPattern Route(Transform root, float x, float z, eTurnToTake initial, params WayPoint[] points)
    {
        Transform start = Make("AiStart", root, x, 0.75f, z).transform;
        // The start transform serves as both the start and the final position.
        return new WayPattern { _WayPoints = new List<WayPoint>(points), _InitialTurn = initial, _StartPosition = start, _FinalPosition = start };
    }

    static WayPoint Point(JunctionHandler junction, eTurnToTake turn)
    {
        return new WayPoint { _WayPoint = junction.transform, _TurnToTake = turn };
    }

    /// <summary>A pooled pattern: it rests where the pool keeps its copies, far below the ground.</summary>
    static GameObject Pooled(string name, out JunctionHandler[] j)
    {
        GameObject root = RoadGrid(name, out j);
        root.transform.position = new Vector3(0f, -100f, 0f);
        return root;
    }

    /// <summary>Traffic circling all four junctions; coins on the lower road.</summary>
    static GameObject PatternLoop()
    {
        GameObject root = Pooled("PatternLoop", out JunctionHandler[] j);
        SegmentHandler segment = root.GetComponent<SegmentHandler>();
        // The car starts at (-5, -8) heading up, reaches Junction1 at (-5, -5) and turns right,
        // then goes up at (5, -5), left at (5, 5) and down at (-5, 5). This brings it back to
        // Junction1, so the route closes into a loop.
        segment._WayPatterns.Add(Route(root.transform, -5f, -8f, eTurnToTake.IsUp,
            Point(j[0], eTurnToTake.IsRight), Point(j[1], eTurnToTake.IsUp), Point(j[2], eTurnToTake.IsLeft), Point(j[3], eTurnToTake.IsDown), Point(j[0], eTurnToTake.IsRight)));
        // The three coins lie on the z = -5 road. The two boxes are at (0, 5) on the upper road
        // and (-5, 0) on the left road.
        Points(segment._CoinWayPoints._WayPointArr, -2f, -5f, 0f, -5f, 2f, -5f);
        Points(segment._MagicBoxWayPoints._WayPointArr, 0f, 5f, -5f, 0f);
        return root;
    }

    /// <summary>Traffic going to and fro on the lower road; the upper right junction has no right exit.</summary>
    static GameObject PatternShuttle()
    {
        GameObject root = Pooled("PatternShuttle", out JunctionHandler[] j);
        SegmentHandler segment = root.GetComponent<SegmentHandler>();
        // The car starts at (-8, -5) heading right, turns right at Junction1 and left at Junction2
        // (5, -5), then back to Junction1 and right again.
        segment._WayPatterns.Add(Route(root.transform, -8f, -5f, eTurnToTake.IsRight,
            Point(j[0], eTurnToTake.IsRight), Point(j[1], eTurnToTake.IsLeft), Point(j[0], eTurnToTake.IsRight)));
        // Junction3 is at (5, 5). The coins lie on the z = 5 road and the box is at (5, 0).
        j[2]._IsRightTurnEnabled = false;
        Points(segment._CoinWayPoints._WayPointArr, -2f, 5f, 0f, 5f, 2f, 5f);
        Points(segment._MagicBoxWayPoints._WayPointArr, 5f, 0f);
        return root;
    }

    /// <summary>A wall across the left road; the exits into it are closed.</summary>
    static GameObject PatternDeadEnd()
    {
        GameObject root = Pooled("PatternDeadEnd", out JunctionHandler[] j);
        SegmentHandler segment = root.GetComponent<SegmentHandler>();
        // The wall at (-5, 0) is midway between Junction1 (-5, -5) and Junction4 (-5, 5). It is
        // reached from Junction1 by going up and from Junction4 by going down, so those are the
        // two turns closed.
        Wall(root.transform, -5f, 0f);
        j[0]._IsUpTurnEnabled = false;
        j[3]._IsDownTurnEnabled = false;
        Points(segment._CoinWayPoints._WayPointArr, 5f, -2f, 5f, 0f, 5f, 2f);
        Points(segment._MagicBoxWayPoints._WayPointArr, 0f, -5f);
        return root;
    }

    /// <summary>The start: coins ahead of the car, a mystery box past the first junction, and a wall
    /// behind the car, across the right road between two junctions whose exits into it are closed,
    /// so the pool can hand the pattern out anywhere.</summary>
    static GameObject InitGround()
    {
        GameObject root = RoadGrid("InitGround", out JunctionHandler[] j);
        SegmentHandler segment = root.GetComponent<SegmentHandler>();
        // With the car body at z = -1 on x = 5, the wall at z = -3.5 is 2.5 behind it. Junction2
        // (5, -5) leads up into that wall, and Junction3 (5, 5) leads down into it.
        Wall(root.transform, 5f, -3.5f);
        j[1]._IsUpTurnEnabled = false;
        j[2]._IsDownTurnEnabled = false;
        // The coins at z = 1.5 and 2.5 lie between the car and Junction3, and the box at z = 8
        // lies beyond it.
        Points(segment._CoinWayPoints._WayPointArr, 5f, 1.5f, 5f, 2.5f);
        Points(segment._MagicBoxWayPoints._WayPointArr, 5f, 8f);
        return root;
    }

    static void TutorialTrigger(Transform root, string name, float x, float z)
    {
        // Tutorial triggers are 2 by 2 by 2 triggers tagged Tutorial. Their names tell the steps
        // apart.
        Box(Make(name, root, x, 0.75f, z), 2f, 2f, 2f, true, "Tutorial");
    }

    static GameObject TutorialPattern(string name)
    {
        // The junctions are not needed here, since plain tutorial patterns carry no routes.
        GameObject root = RoadGrid(name, out JunctionHandler[] j);
        root.AddComponent<TutorialElement>();
        return root;
    }

    /// <summary>
    /// The tutorial: up the road x = 5, a forced left turn at (5, 15) with a wall beyond it, then
    /// left along z = 15 through the later steps.
    /// </summary>
    static List<GameObject> TutorialPatterns()
    {
        GameObject first = TutorialPattern("Tutorial_1");
        TutorialTrigger(first.transform, "Tutorial1", 5f, -3f);

        GameObject second = TutorialPattern("Tutorial_2");
        TutorialTrigger(second.transform, "Tutorial2", 5f, -8f);
        // The wall at (5, -1) is on the x = 5 road, between Tutorial2 at z = -8 and the junction
        // at (5, 5).
        Wall(second.transform, 5f, -1f);
        TutorialTrigger(second.transform, "Tutorial11", -3f, -5f);

        GameObject third = TutorialPattern("Tutorial_3");
        TutorialTrigger(third.transform, "Tutorial3", 8f, -5f);

        GameObject fourth = RoadGrid("Tutorial_4", out JunctionHandler[] j);
        // The route starts at (8, 5) heading left, turns left at Junction3 (5, 5) and right at
        // Junction4 (-5, 5), then returns to Junction3.
        fourth.AddComponent<TutorialElement>()._Patterns.Add(Route(fourth.transform, 8f, 5f, eTurnToTake.IsLeft,
            Point(j[2], eTurnToTake.IsLeft), Point(j[3], eTurnToTake.IsRight), Point(j[2], eTurnToTake.IsLeft)));
        // The four triggers lie on z = -5 at x = 8, 2, -2 and -8, in the order a car driving left
        // meets them.
        TutorialTrigger(fourth.transform, "Tutorial12", 8f, -5f);
        TutorialTrigger(fourth.transform, "Tutorial13", 2f, -5f);
        TutorialTrigger(fourth.transform, "Tutorial14", -2f, -5f);
        TutorialTrigger(fourth.transform, "Tutorial4", -8f, -5f);

        GameObject fifth = TutorialPattern("Tutorial_5");
        TutorialTrigger(fifth.transform, "Tutorial15", 8f, -5f);
        // Here the triggers run along z = -5 at x = 8, 4 and -4.
        TutorialTrigger(fifth.transform, "Tutorial114", 4f, -5f);
        TutorialTrigger(fifth.transform, "Tutorial16", -4f, -5f);
        return new List<GameObject> { first, second, third, fourth, fifth };
    }

    #endregion

    #region Screens

    static GameObject MainMenu()
    {
        GameObject root = Runtime.Prefab("MainMenu");
        // The labels start empty for the menu script to fill.
        MainMenuScreen screen = root.AddComponent<MainMenuScreen>();
        screen._TrMainMenuCar = CurveAnimation(root.transform, "MenuCar").transform;
        screen.TotalCoins = Label(root.transform, "TotalCoins");
        screen.BestScore = Label(root.transform, "BestScore");
        screen.BestTimer = Label(root.transform, "BestTimer");
        screen.TimerDisplay = Label(root.transform, "TimerDisplay");
        screen.BonusLoot = Make("BonusLoot", root.transform).AddComponent<Button>();
        GameObject[] items = Items(root.transform, "PlayButton", "SettingsButton", "LeaderBoardButton", "Acheivement", "ShopButton", "PowerUpsBtn", "CoinShop", "HelpButton", "LootTimeButton");
        // PlayButton, the first name in the list, is the first selectable.
        screen._GoFirstSelectable = items[0];
        return root;
    }

    static GameObject LoadingScreen()
    {
        GameObject root = Runtime.Prefab("LoadingScreen");
        root.AddComponent<LoadingScript>()._TrLoadingCar = CurveAnimation(root.transform, "LoadingCar").transform;
        Label(root.transform, "LoadingText", "Loading");
        return root;
    }

    static T Bar<T>(Transform parent, string name) where T : Component
    {
        // Bar must be created first and Seconds second, because the reflection below reads them as
        // child 0 and child 1. The panel starts hidden.
        GameObject panel = Inactive(Make(name, parent));
        Make("Bar", panel.transform).AddComponent<Image>();
        Label(panel.transform, "Seconds");
        T bar = panel.AddComponent<T>();
        // These GetField calls take no binding flags, so only public fields named LoadingBar and
        // Text are found. Any T used here must declare both.
        bar.GetType().GetField("LoadingBar").SetValue(bar, panel.transform.GetChild(0));
        bar.GetType().GetField("Text").SetValue(bar, panel.transform.GetChild(1).GetComponent<Text>());
        return bar;
    }

    static GameObject GamePlay()
    {
        GameObject root = Runtime.Prefab("GamePlayScreen");
        Transform t = root.transform;
        GamePlayScreen screen = root.AddComponent<GamePlayScreen>();
        screen._CoinsText = Label(t, "CoinsText");
        screen._TimerText = Label(t, "TimerText");
        // The four power-up labels with timers start visible, while their D counterparts below
        // start hidden.
        screen._GodModeText = LabelWithTimer(t, "GodModeText", "God Mode");
        screen._SpeedUpText = LabelWithTimer(t, "SpeedUpText", "Speed Up");
        screen._SpeedDownText = LabelWithTimer(t, "SpeedDownText", "Speed Down");
        screen._AiCarFreezText = LabelWithTimer(t, "AiCarFreezText", "Freeze");
        screen._AiCarDestroyText = Label(t, "AiCarDestroyText", "Cars Destroyed");
        screen._CollectableText = Label(t, "CollectableText");
        screen.GodPanel = Bar<ProgressbarScriptGod>(t, "GodPanel").gameObject;
        screen.SpeedUpPanel = Bar<PrgBarSpeedUp>(t, "SpeedUpPanel").gameObject;
        screen.SpeedDownPanel = Bar<PrgBarSpeedDown>(t, "SpeedDownPanel").gameObject;
        screen.FreezePanel = Bar<PrgBarFreeze>(t, "FreezePanel").gameObject;
        screen.FogEffect = Inactive(Make("FogEffect", t));
        screen.Camera = Make("Camera", t);
        screen.GodTextD = LabelWithTimer(t, "GodTextD", "God Mode", false);
        screen.SpeedUpTextD = LabelWithTimer(t, "SpeedUpTextD", "Speed Up", false);
        screen.SpeedDwnTextD = LabelWithTimer(t, "SpeedDwnTextD", "Speed Down", false);
        screen.FreezeTextD = LabelWithTimer(t, "FreezeTextD", "Freeze", false);
        Item(t, "PauseButton");
        return root;
    }

    static GameObject Pause()
    {
        GameObject root = Runtime.Prefab("GamePauseScreen");
        root.AddComponent<GamePauseScreen>();
        Items(root.transform, "Resume", "Restart", "Home");
        return root;
    }

    static GameObject GameOver()
    {
        GameObject root = Runtime.Prefab("GameOverScreen");
        GameOverScreen screen = root.AddComponent<GameOverScreen>();
        // Every text and button sits under the Screen child, apart from LoadingPage, which is a
        // hidden sibling of Screen.
        Transform page = Make("Screen", root.transform).transform;
        screen.Screen = page.gameObject;
        screen._CoinsText = Label(page, "CoinsText");
        screen._TimerText = Label(page, "TimerText");
        screen.CurrentScoreText = Label(page, "CurrentScoreText");
        screen.HighScoreText = Label(page, "HighScoreText");
        screen.BestTimer = Label(page, "BestTimer");
        screen.TotalCoins = Label(page, "TotalCoins");
        Items(page, "ReplayButton", "HomeButton", "ShopButton", "PowerUpsBtn", "CoinShop", "SettingsButton", "HighScoreButton", "Acheivement", "ShareBtn", "ImageButton", "VideoButton", "LotteryButton", "LootButton");
        screen.LoadingPage = Inactive(Make("LoadingPage", root.transform));
        Label(screen.LoadingPage.transform, "LoadingText", "Loading");
        return root;
    }

    /// <summary>The FreeWithAlphonso build's panel has the microphone opt-out; the plain one keeps it hidden.</summary>
    static GameObject Settings(string name, bool withMicOptOut)
    {
        GameObject root = Runtime.Prefab(name);
        SettingScreen screen = root.AddComponent<SettingScreen>();
        GameObject[] items = Items(root.transform, "SoundOn", "SoundOff", "MusicOn", "MusicOff", "BackButton", "PrivacyPolicy");
        screen.SoundOn = items[0];
        screen.SoundOff = items[1];
        screen.MusicOn = items[2];
        screen.MusicOff = items[3];
        Transform mic = Make("MicOptions", root.transform).transform;
        // The opt-out buttons stay active themselves, but inactive MicOptions hides them.
        // Player.Click finds only active objects, so they cannot be clicked on the plain panel.
        mic.gameObject.SetActive(withMicOptOut);
        screen._OptOutOn = Item(mic, "OptOutOn");
        screen._OptOutoff = Item(mic, "OptOutOff");
        return root;
    }

    static GameObject[] Levels(Transform parent, string name)
    {
        GameObject[] levels = new GameObject[5];
        // The five level objects are named name1 to name5 and all start hidden.
        for (int i = 0; i < 5; i++) levels[i] = Inactive(Make(name + (i + 1), parent));
        return levels;
    }

    static GameObject Shop()
    {
        GameObject root = Runtime.Prefab("ShopPageIOS");
        Transform t = root.transform;
        ShopScript shop = root.AddComponent<ShopScript>();
        shop._CoinsText = Label(t, "CoinsText");
        Items(t, "CarsBtn", "CoinsBtn", "PowerUpsBtn", "BackBtn");

        shop.CoinsPanel = Make("CoinsPanel", t);
        Items(shop.CoinsPanel.transform, "VdeoAdBtn", "Coin1", "Coin2", "Coin3", "Coin4", "Coin5", "Coin6");

        shop.CarsPanel = Make("CarsPanel", t);
        Transform cars = shop.CarsPanel.transform;
        Text[] carTexts = new Text[5];
        // Each car button Car0 to Car4 carries its own text child. Buy buttons exist only for cars
        // 1 to 4.
        for (int i = 0; i < 5; i++) carTexts[i] = Label(Item(cars, "Car" + i).transform, "Car" + i + "Text");
        shop.Car0text = carTexts[0];
        shop.Car1text = carTexts[1];
        shop.Car2text = carTexts[2];
        shop.Car3text = carTexts[3];
        shop.Car4text = carTexts[4];
        GameObject[] buy = Items(cars, "BuyCar1", "BuyCar2", "BuyCar3", "BuyCar4");
        shop.BuyCar1 = buy[0];
        shop.BuyCar2 = buy[1];
        shop.BuyCar3 = buy[2];
        shop.BuyCar4 = buy[3];
        shop.Buy1Trail = Make("Buy1Trail", cars);
        shop.Buy2Trail = Make("Buy2Trail", cars);
        shop.Buy3Trail = Make("Buy3Trail", cars);
        shop.Buy4Trail = Make("Buy4Trail", cars);

        shop.PowerUpsPanel = Make("PowerUpsPanel", t);
        Transform powerUps = shop.PowerUpsPanel.transform;
        shop.UpgradeBtns = new Button[5];
        shop.FullPowerText = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // Each of the five upgrade buttons is paired with a price label at the same index.
            shop.UpgradeBtns[i] = Item(powerUps, "UpgradeBtn" + (i + 1)).GetComponent<Button>();
            shop.FullPowerText[i] = Label(powerUps, "UpgradePrice" + (i + 1));
        }
        shop.UpgradeGodMode = Levels(powerUps, "GodModeLevel");
        shop.UpgradeCarFreeze = Levels(powerUps, "FreezeLevel");
        shop.UpgradeCarDestroy = Levels(powerUps, "CoinPowerLevel");
        shop.UpgradeSpeedDown = Levels(powerUps, "SpeedDownLevel");
        shop.UpgradeSpeedUp = Levels(powerUps, "SpeedUpLevel");
        shop.GodModeUpgradeCost = Costs();
        shop.AiFreezeUpgradeCost = Costs();
        shop.CoinUpgradeCost = Costs();
        shop.SpeedDownUpgradeCost = Costs();
        shop.SpeedUpUpgradeCost = Costs();

        shop.CarPurchasePanel = Make("CarPurchasePanel", t);
        shop.AmountTxt = Label(shop.CarPurchasePanel.transform, "AmountTxt");
        Items(shop.CarPurchasePanel.transform, "PurchaseButton", "CloseCarPurchasePanel", "VirtualMoney", "VideoAdd");
        // The not-enough-coins pop-up is a separate prefab referenced by the shop, not a child of
        // it.
        shop.NotEnoughCoinsPanel = NotEnoughCoinsPopUp();
        return root;
    }

    static GameObject NotEnoughCoinsPopUp()
    {
        GameObject root = Runtime.Prefab("NotEnoughCoins");
        root.AddComponent<NotEnoughCoins>();
        Label(root.transform, "Message", "Not enough coins");
        Items(root.transform, "VideoBtn", "CloseBtn");
        return root;
    }

    static Button WiredButton(Transform parent, string name, Object target, string method)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // The listener is stored as a target and a method name, so the name must match a method on
        // the target.
        button.onClick.AddPersistentListener(target, method);
        return button;
    }

    /// <summary>Pages that snap as they scroll, their page toggles, buttons wired to ScrollSnap's and
    /// MoveContent's calls, and a back button wired to GuiHandler's reload onto the menu.</summary>
    static GameObject Help(GuiHandler gui)
    {
        GameObject root = Runtime.Prefab("Help");
        ScrollRect scroll = root.AddComponent<ScrollRect>();
        // The content is created with a RectTransform, which the cast on the next line needs. Make
        // would only give a plain Transform.
        GameObject content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(root.transform, false);
        scroll.content = (RectTransform)content.transform;
        MoveContent mover = content.AddComponent<MoveContent>();
        scroll.horizontalScrollbar = Make("Scrollbar", root.transform).AddComponent<Scrollbar>();
        PagingDelegate paging = Make("PageToggles", root.transform).AddComponent<PagingDelegate>();
        string[] pages = { "Swipe left or right to turn at a junction", "Swipe back to reverse", "Collect coins and mystery boxes", "Avoid the traffic" };
        // Each page label gets one toggle at the same index, giving four of each.
        for (int i = 0; i < pages.Length; i++)
        {
            Label(content.transform, "Page" + (i + 1), pages[i]);
            Make("Toggle" + (i + 1), paging.transform).AddComponent<Toggle>();
        }
        ScrollSnap snap = root.AddComponent<ScrollSnap>();
        snap.PagingDelegate = paging;
        // The page is saved under the PlayerPrefs key HelpPage.
        snap._PlayerPrefString = "HelpPage";
        snap._SettleSpeed = 2f;
        WiredButton(root.transform, "NextButton", snap, "NextScreenCommand");
        WiredButton(root.transform, "PrevButton", snap, "PrevScreenCommand");
        WiredButton(root.transform, "MoveRightButton", mover, "MoveContentRight");
        WiredButton(root.transform, "MoveLeftButton", mover, "MoveContentLeft");
        // Back calls RestartGameEvent on the same GuiHandler that holds this prefab.
        WiredButton(root.transform, "BackButton", gui, "RestartGameEvent");
        return root;
    }

    #endregion
}
