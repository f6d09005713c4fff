using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Ways into the game for the tests: through the start's scenes, or a scene of one's own.</summary>
static class Play
{
    public static void Launch(bool tutorial = false)
    {
        Player.Launch(tutorial);
        Runtime.LogToConsole = false;
    }

    /// <summary>Launches and waits until the main menu has come in.</summary>
    public static void ToMenu(bool tutorial = false)
    {
        Launch(tutorial);
        Player.Wait(3.5f);
    }

    /// <summary>From the menu's Play button to a run under way; before runs first, on the menu.
    /// With tutorial, the game scene is loaded as the start's "tutorial" argument loads it.</summary>
    public static void StartRun(Action before = null, bool tutorial = false)
    {
        ToMenu(tutorial);
        before?.Invoke();
        Player.Click("PlayButton");
        Assert.True(Until(() => GameHandler.instance._GameState == eGameState.Playing, 2f));
        Runtime.Step();
    }

    /// <summary>Builds a scene of the test's own and loads it: fields set before Awake, as in a scene.</summary>
    public static void Scene(Action build)
    {
        Launch();
        Runtime.RegisterScene(9, build);
        Runtime.LoadScene(9);
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>How many requests the native side got that start so.</summary>
    public static int Sent(string request)
    {
        return NativeBridge.Requests.FindAll(r => r.StartsWith(request)).Count;
    }

    /// <summary>Clicks and waits while the screens swap and animate in.</summary>
    public static void Open(string button)
    {
        Assert.True(Player.Click(button), button);
        Player.Wait(0.6f);
    }

    public static Transform Car { get { return PlayerCarController.instance.transform; } }

    /// <summary>Runs frames until the condition holds; false when it doesn't within the seconds.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60f; i++)
        {
            if (condition()) return true;
            Runtime.Step();
        }
        return condition();
    }

    /// <summary>A drag of the mouse by (dx, dy) pixels over three frames.</summary>
    public static void Drag(float dx, float dy)
    {
        Vector3 start = new Vector3(400f, 300f, 0f), end = start + new Vector3(dx, dy, 0f);
        Runtime.SetMouse(true, true, false, start);
        Runtime.Step();
        Runtime.SetMouse(false, true, false, (start + end) * 0.5f);
        Runtime.Step();
        Runtime.SetMouse(false, false, true, end);
        Runtime.Step();
    }

    public static void NoErrors()
    {
        Assert.Empty(Runtime.Exceptions);
    }
}
