// Stand-in for the native side behind ExternalInterfaceHandler: the ad, billing, analytics and
// leaderboard SDKs, the ad SDK's microphone opt-out, and quitting. It records each request with its
// id so the start can show it. Billing answers unpaid unless a test's own call sets Paid; a video ad
// answers that it was watched.
using System.Collections.Generic;
using UnityEngine;

public static class NativeBridge
{
    public static readonly List<string> Requests = new List<string>();
    public static bool Paid;
    public static bool MicOn;

    public static string Request(string type, string id)
    {
        Requests.Add(string.IsNullOrEmpty(id) ? type : type + " " + id);
        switch (type)
        {
            case "InAppConsumable":
            case "InAppNonConsumable":
                return Paid ? "true" : "false";
            case "MicStatus":
                MicOn = id == "1";
                return MicOn ? "true" : "false";
            case "ApplicationQuit":
                Application.Quit();
                return "true";
            default:
                return "true";
        }
    }
}
