/*
 * Exercises the game's components one at a time, each placed by hand in a scene built through
 * Play.Scene so its fields are set before Awake, then driven with Runtime.Step or Runtime.Run and
 * checked through transforms, renderers, PlayerPrefs and found objects. The JSON and mesh checks
 * also run their helpers directly, and the way-point checks call the lists' lookups without
 * running frames. Tests share static runtime state such as PlayerPrefs and the selected scene,
 * which is why Play.cs turns test parallelism off.
 */
using System.Collections;
using System.Collections.Generic;
using CJSON;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's own components, each in a scene of its own, driven by frames.</summary>
public class ComponentTests
{
    /// <summary>
    /// Creates a named object; passing false to SetParent keeps the child's local position at the
    /// origin under its parent, so pages, toggles and coins sit at their parent's place.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    [Fact]
    public void JsonEncodesDecodesAndPrintsTheSameText()
    {
        // The name holds quotes so the escape path runs, and the list mixes an int, a string and a
        // bool to cover each scalar writer.
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            { "name", "mini \"cooper\"" }, { "speed", 3.5 }, { "god", true }, { "laps", new ArrayList { 1, "two", false } },
        };
        string text = JSONObjectExt.encode(data);
        Assert.Equal("{\"name\":\"mini \\u0022cooper\\u0022\",\"speed\":3.5,\"god\":true,\"laps\":[1,\"two\",false]}", text);
        JSONObject decoded = JSONObjectExt.decode(text);
        Assert.Equal(JSONObject.Type.OBJECT, decoded.type);
        Assert.Equal("mini \"cooper\"", decoded.list[0].str);
        // Printing the decoded tree must give back the encoded text exactly, so the two writers
        // agree on key order and escapes.
        Assert.Equal(text, decoded.print());
        // A plain object with no JSON form gives null rather than an empty node.
        Assert.Null(JSONObjectExt.jsonObjectify(new object()));
        // Null, both as a dictionary value and as a list item, is written as the literal null.
        Assert.Equal("{\"car\":null,\"laps\":[null]}", JSONObjectExt.encode(new Dictionary<string, object> { { "car", null }, { "laps", new ArrayList { null } } }));
    }

    [Fact]
    public void MotionComponentsTurnMoveAndFollow()
    {
        RotationScript spinner = null;
        CRotate turner = null;
        CTranslate mover = null;
        Transform car = null;
        CameraHandler cameraHandler = null;
        Play.Scene(() =>
        {
            spinner = Make("Coin").AddComponent<RotationScript>();
            turner = Make("Tyre").AddComponent<CRotate>();
            turner._IsRotating = true;
            turner._SpeedToRotate = 2f;
            mover = Make("Cloud").AddComponent<CTranslate>();
            mover._DirToTranslate = new Vector3(0f, 0f, 1f);
            mover._SpeedToTranslate = 2f;
            car = Make("Car").transform;
            GameObject trail = Make("CameraTrail");
            trail.transform.position = new Vector3(0f, 5f, -10f);
            cameraHandler = trail.AddComponent<CameraHandler>();
            cameraHandler._PlayerCar = car;
        });
        // The first frame runs Start, so the car is moved only after the camera has seen its first
        // position.
        Runtime.Step();
        car.position = new Vector3(3f, 0f, 7f);
        // Together with the step above this makes half a second of frames. At speed 2 the tyre is
        // expected to have turned 60 degrees, and the cloud to have moved 60 units along z.
        Runtime.Run(0.5f - Runtime.FrameTime);

        Assert.Equal(125f, spinner.transform.eulerAngles.y, 1);
        Assert.Equal(60f, turner.transform.eulerAngles.y, 3);
        Assert.Equal(60f, mover.transform.position.z, 3);
        // The camera is expected to keep the (0, 5, -10) offset it had at start: car (3, 0, 7)
        // plus that offset gives (3, 5, -3).
        Assert.Equal(new Vector3(3f, 5f, -3f), cameraHandler.transform.position);
        Play.NoErrors();
    }

    [Fact]
    public void AnimationManualPulsesBetweenItsBounds()
    {
        AnimationManual pulse = null;
        Play.Scene(() => pulse = Make("Pointer").AddComponent<AnimationManual>());
        // last starts at the scale of 1 the pointer begins with, so the first frame can show
        // whether it grows.
        float max = 0f, min = 10f, last = 1f;
        bool grewFirst = false;
        for (int i = 0; i < 60; i++)
        {
            Runtime.Step();
            float x = pulse.transform.localScale.x;
            if (i == 0) grewFirst = x > last;
            max = Mathf.Max(max, x);
            // Minimum tracking starts only after the peak, so it measures how far the pointer
            // shrinks back rather than where it started.
            if (max > 2.5f) min = Mathf.Min(min, x);
        }
        Assert.True(grewFirst);
        // The bounds allow one frame's step of about 0.07 past 2.5 on the way up and past 1 on the
        // way down.
        Assert.InRange(max, 2.5f, 2.5f + 0.07f + 0.001f);
        Assert.InRange(min, 1f - 0.07f - 0.001f, 1f);
    }

    [Fact]
    public void DestroyAndEffectsRunOnTheirDelays()
    {
        Destroy timed = null;
        GameObject smoke = null;
        TyreHandler tyre = null;
        Transform debris = null;
        PowerUpCoinEffect burst = null;
        Play.Scene(() =>
        {
            smoke = Runtime.Prefab("Smoke");
            timed = Make("Explosion").AddComponent<Destroy>();
            timed._fDelay = 1f;
            timed._fObjectInstantiateDelay = 0.5f;
            timed.mEffect = smoke;
            tyre = Make("Tyre").AddComponent<TyreHandler>();
            tyre.gameObject.AddComponent<Rigidbody>();
            tyre.gameObject.AddComponent<BoxCollider>();
            debris = Make("Debris").AddComponent<CarExplosionEffect>().transform;
            burst = Make("Burst").AddComponent<PowerUpCoinEffect>();
            burst._Child = new[] { Make("Coin", burst.transform).AddComponent<Rigidbody>().transform };
            burst._Child[0].GetComponent<Rigidbody>().isKinematic = true;
        });
        // A fixed seed makes the burst's random launch speed repeat between runs, so its range
        // check is stable.
        Random.InitState(3);
        tyre.ResetCall();
        Runtime.Run(0.1f);
        float risen = debris.position.y;
        // At 0.45 seconds the 0.5 second instantiate delay has not yet passed, so no clone of the
        // smoke exists.
        Runtime.Run(0.35f);
        Assert.Null(GameObject.Find("Smoke(Clone)"));
        Runtime.Run(0.1f);
        Assert.NotNull(GameObject.Find("Smoke(Clone)"));
        // Unity's overloaded equality is used here: a destroyed component compares equal to null
        // while the C# reference stays set.
        Assert.True(timed != null);
        Runtime.Run(0.5f);
        Assert.True(timed == null);

        Assert.True(risen > 0f);
        // The debris is expected to rise during the first 0.1 seconds and then come down.
        Assert.True(debris.position.y < risen);

        Rigidbody coin = burst._Child[0].GetComponent<Rigidbody>();
        Assert.False(coin.isKinematic);
        // The burst is expected to free the kinematic coin, set a fixed spin of -10 on each axis
        // and throw it upward between 1 and 4.
        Assert.Equal(new Vector3(-10f, -10f, -10f), coin.angularVelocity);
        Assert.InRange(coin.velocity.y, 1f, 4f);

        Assert.False(tyre.GetComponent<Rigidbody>().isKinematic);
        // After about 4 more seconds the tyre is expected to stop being physical: kinematic,
        // without gravity and with its collider off.
        Runtime.Run(3f);
        Assert.True(tyre.GetComponent<Rigidbody>().isKinematic);
        Assert.False(tyre.GetComponent<Rigidbody>().useGravity);
        Assert.False(tyre.GetComponent<Collider>().enabled);
        Play.NoErrors();
    }

    [Fact]
    public void MeshToolsReverseNormalsAndOptimisePatterns()
    {
        Mesh mesh = new Mesh();
        mesh.normals = new[] { Vector3.up, Vector3.forward, Vector3.right };
        mesh.subMeshCount = 1;
        // One triangle with three distinct normals lets both the negation and the winding swap be
        // checked.
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        MeshCollider collider = null;
        PatternOptimiozer optimiser = null;
        MeshRenderer[] renderers = new MeshRenderer[2];
        Play.Scene(() =>
        {
            GameObject sky = Make("Sky");
            sky.AddComponent<MeshFilter>().mesh = mesh;
            collider = sky.AddComponent<MeshCollider>();
            sky.AddComponent<ReverseNormals>();
            renderers[0] = sky.AddComponent<MeshRenderer>();
            renderers[1] = Make("Road").AddComponent<MeshRenderer>();
            optimiser = Make("Optimiser").AddComponent<PatternOptimiozer>();
        });
        Runtime.Step();
        Assert.Equal(new[] { Vector3.down, Vector3.back, Vector3.left }, mesh.normals);
        // Reversing keeps the vertices but swaps the first two indices of the triangle, turning
        // 0,1,2 into 1,0,2.
        Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
        // The collider is expected to hold the reversed mesh itself, so collisions use the flipped
        // faces.
        Assert.Same(mesh, collider.sharedMesh);

        Assert.All(renderers, r => Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.On, r.shadowCastingMode));
        // The flag works as a one-shot request: the next frame applies the settings to every
        // renderer in the scene, the road included, and clears the flag.
        optimiser._OptimizePattern = true;
        Runtime.Step();
        Assert.False(optimiser._OptimizePattern);
        Assert.All(renderers, r =>
        {
            Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, r.shadowCastingMode);
            Assert.False(r.receiveShadows);
            Assert.False(r.useLightProbes);
            Assert.Equal(UnityEngine.Rendering.ReflectionProbeUsage.Off, r.reflectionProbeUsage);
        });
    }

    [Fact]
    public void ChangeMaterialShowsTheSelectedCar()
    {
        ChangeMaterial paint = null;
        Play.Scene(() =>
        {
            GameObject body = Make("Body");
            body.AddComponent<MeshRenderer>();
            paint = body.AddComponent<ChangeMaterial>();
            paint.DefaultCar = new Material("Default");
            paint.RedCar = new Material("Red");
            paint.blueCar = new Material("Blue");
            paint.BlackCar = new Material("Black");
            paint.WhiteCar = new Material("White");
        });
        Renderer renderer = paint.GetComponent<Renderer>();
        // With Car2Temporary and Car2Select both 1 the body shows the blue material.
        PlayerPrefs.SetInt("Car2Temporary", 1);
        PlayerPrefs.SetInt("Car2Select", 1);
        Runtime.Step();
        Assert.Same(paint.blueCar, renderer.material);

        PlayerPrefs.SetInt("Car2Temporary", 0);
        PlayerPrefs.SetInt("Car3", 1);
        PlayerPrefs.SetInt("Car3Select", 1);
        // Car2Select is still 1 here, but with Car2Temporary at 0 the selected Car3 wins and the
        // body turns black; ChangeCar applies it without a frame.
        paint.ChangeCar();
        Assert.Same(paint.BlackCar, renderer.material);

        PlayerPrefs.SetInt("Car2Select", 0);
        PlayerPrefs.SetInt("Car3Select", 0);
        // With no car selected the default material comes back on the next frame.
        Runtime.Step();
        Assert.Same(paint.DefaultCar, renderer.material);
    }

    [Fact]
    public void WayPointListsAreRelativeAndFindTheNearest()
    {
        WayPoints path = null;
        CoinWayPoints coins = null;
        MagicBoxWayPoints boxes = null;
        Play.Scene(() =>
        {
            GameObject pattern = Make("Pattern");
            pattern.transform.position = new Vector3(20f, 0f, 40f);
            path = pattern.AddComponent<WayPoints>();
            coins = pattern.AddComponent<CoinWayPoints>();
            boxes = pattern.AddComponent<MagicBoxWayPoints>();
        });
        // The points are offsets from the pattern's position (20, 0, 40); index 2 at (5, 0, 0)
        // therefore lies at (25, 0, 40).
        path._WayPointArr = new List<Vector3> { new Vector3(0f, 0f, -2f), new Vector3(0f, 0f, 2f), new Vector3(5f, 0f, 0f) };
        coins._WayPointArr = new List<Vector3>(path._WayPointArr);

        Assert.Equal(new Vector3(25f, 0f, 40f), path.GetWayPointAtIndex(2));
        Assert.Equal(new Vector3(20f, 0f, 42f), coins.GetWayPointAtIndex(1));
        // The query point is 2 units from both index 0 and index 1, and the tie goes to the lower
        // index.
        Assert.Equal(0, path.GetNearestWayPointIndexTo(new Vector3(20f, 0f, 40f)));
        // (20, 0, 45) is 3 units from index 1 at (20, 0, 42) and 7 from index 0 at (20, 0, 38).
        Assert.Equal(1, coins.GetNearestWayPointIndexTo(new Vector3(20f, 0f, 45f)));
        Assert.Equal(2, path.GetNearestWayPointIndexTo(new Vector3(30f, 0f, 40f)));
        // The box list was never filled, and the lookup is expected to give 0; the point added
        // next becomes index 0 and lies at the pattern's position plus its offset.
        Assert.Equal(0, boxes.GetNearestWayPointIndexTo(new Vector3(30f, 0f, 40f)));
        boxes._WayPointArr.Add(new Vector3(1f, 0f, 1f));
        Assert.Equal(new Vector3(21f, 0f, 41f), boxes.GetWayPointAtIndex(0));
    }

    /// <summary>
    /// Records the last scroll value that ScrollSnap passes to its scroll items.
    /// </summary>
    class PageCounter : CustomScrollItem
    {
        public float mLastValue = -1f;
        public override void OnScrollValue(float pScrollValue) { mLastValue = pScrollValue; }
    }

    [Fact]
    public void ScrollSnapPagesStopAtTheEndsAndSnapOnRelease()
    {
        ScrollSnap snap = null;
        Scrollbar bar = null;
        Toggle[] toggles = new Toggle[3];
        PageCounter counter = null;
        Play.Scene(() =>
        {
            GameObject help = Make("Help");
            ScrollRect scroll = help.AddComponent<ScrollRect>();
            GameObject content = new GameObject("Content", typeof(RectTransform));
            content.transform.SetParent(help.transform, false);
            for (int i = 0; i < 3; i++) Make("Page" + i, content.transform);
            scroll.content = (RectTransform)content.transform;
            scroll.horizontalScrollbar = bar = Make("Bar").AddComponent<Scrollbar>();
            PagingDelegate paging = Make("Toggles").AddComponent<PagingDelegate>();
            for (int i = 0; i < 3; i++) toggles[i] = Make("Toggle" + i, paging.transform).AddComponent<Toggle>();
            counter = Make("Counter").AddComponent<PageCounter>();
            snap = help.AddComponent<ScrollSnap>();
            snap.PagingDelegate = paging;
            snap._PlayerPrefString = "HelpPage";
            snap._SettleSpeed = 10f;
            snap._ScrollItems = new CustomScrollItem[] { counter };
        });
        Assert.True(toggles[0].isOn);
        // On the first page going back has no effect.
        snap.PrevScreenCommand();
        Assert.True(toggles[0].isOn);
        snap.NextScreenCommand();
        // Three steps forward from page 0 stop on the last of the three pages.
        snap.NextScreenCommand();
        snap.NextScreenCommand();
        Assert.True(toggles[2].isOn && !toggles[1].isOn);
        Runtime.Run(0.2f);
        // After 0.2 seconds at settle speed 10 the bar has reached 1, the value of the last page,
        // and the item was told the same value.
        Assert.Equal(1f, bar.value);
        Assert.Equal(1f, counter.mLastValue);

        // Out-of-range targets are clamped: -4 goes to the first page and 9 to the last.
        snap.GoTotargetPage(-4);
        Assert.True(toggles[0].isOn);
        snap.GoTotargetPage(9);
        Assert.True(toggles[2].isOn);

        snap.OnBeginDrag(new PointerEventData());
        bar.value = 0.4f;
        Runtime.Step();
        // While a drag is under way the snap leaves the bar where the drag put it.
        Assert.Equal(0.4f, bar.value);
        snap.OnEndDrag(new PointerEventData());
        // Released at 0.4, the bar snaps to the nearest of 0, 0.5 and 1, which is page 1. That
        // page is stored under the configured key and its toggle is turned on.
        Assert.Equal(1, PlayerPrefs.GetInt("HelpPage"));
        Assert.True(toggles[1].isOn && !toggles[2].isOn);
        Runtime.Run(0.2f);
        Assert.Equal(0.5f, bar.value);
        Play.NoErrors();
    }
}
