using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What a player gives the game, as the start reads it: clicks, the Escape key, swipes and waiting,
/// and what the screen shows.
/// </summary>
public static class Player
{
    static int sShownRequests;

    /// <summary>Clears the engine and loads scene 0, as launching the game does; with tutorial, the
    /// game scene plays the tutorial.</summary>
    public static void Launch(bool tutorial = false)
    {
        Runtime.Reset();
        Scenes.TutorialMode = tutorial;
        GuiHandler.LoadType = 0;
        NativeBridge.Requests.Clear();
        NativeBridge.Paid = false;
        NativeBridge.MicOn = false;
        sShownRequests = 0;
        Scenes.Register();
        Runtime.LoadScene(0);
    }

    /// <summary>Clicks the active object of that name in one frame; false when there is none.</summary>
    public static bool Click(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) return false;
        foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
        {
            try { handler.OnPointerClick(new PointerEventData()); }
            catch (Exception e) { Runtime.Report(e is System.Reflection.TargetInvocationException t ? t.InnerException : e); }
        }
        Runtime.Step();
        return true;
    }

    public static void Escape()
    {
        Runtime.SetKeyUp(KeyCode.Escape);
        Runtime.Step();
    }

    /// <summary>Drags the mouse 200 pixels that way over three frames.</summary>
    public static bool Swipe(string direction)
    {
        Vector3 start = new Vector3(400f, 300f, 0f), step;
        switch (direction)
        {
            case "left": step = new Vector3(-100f, 0f, 0f); break;
            case "right": step = new Vector3(100f, 0f, 0f); break;
            case "up": step = new Vector3(0f, 100f, 0f); break;
            case "down": step = new Vector3(0f, -100f, 0f); break;
            default: return false;
        }
        Runtime.SetMouse(true, true, false, start);
        Runtime.Step();
        Runtime.SetMouse(false, true, false, start + step);
        Runtime.Step();
        Runtime.SetMouse(false, false, true, start + step * 2f);
        Runtime.Step();
        return true;
    }

    public static void Wait(float seconds) { Runtime.Run(seconds); }

    /// <summary>The open screens with their texts and buttons, the game state, the car, the coins,
    /// and the requests sent to the native side since the last call.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GuiItemsManagerExtended popUp in UnityEngine.Object.FindObjectsOfType<GuiItemsManagerExtended>())
            if (popUp.transform.parent == null) ShowScreen(popUp.transform, sb);
        GameObject manager = GameObject.Find("ScreenManager");
        if (manager != null)
            foreach (Transform screen in manager.transform)
                if (screen.gameObject.activeSelf) ShowScreen(screen, sb);
        if (GameScreenHandler.instance != null)
            sb.AppendLine("screen state: " + GameScreenHandler.instance._gameStates + "   game state: " + GameHandler.instance._GameState);
        if (PlayerCarController.instance != null && DataHandlerScript.instance != null)
        {
            Transform car = PlayerCarController.instance.transform;
            sb.AppendLine("car: " + car.position + " heading " + car.eulerAngles.y.ToString("F0") + (car.gameObject.activeInHierarchy ? "" : " (gone)")
                + "   coins: total " + DataHandlerScript.instance.GetTotalCoins() + ", this run " + DataHandlerScript.instance.GetCurrentCoins());
        }
        for (; sShownRequests < NativeBridge.Requests.Count; sShownRequests++)
            sb.AppendLine("sent: " + NativeBridge.Requests[sShownRequests]);
        return sb.ToString();
    }

    static void ShowScreen(Transform screen, StringBuilder sb)
    {
        sb.AppendLine("[" + screen.name + "]");
        List<string> buttons = new List<string>();
        foreach (Text text in screen.GetComponentsInChildren<Text>())
            if (text.text.Length > 0) sb.AppendLine("  " + text.name + ": " + text.text);
        foreach (Button button in screen.GetComponentsInChildren<Button>())
            buttons.Add(button.name);
        sb.AppendLine("  buttons: " + string.Join(", ", buttons));
    }
}
