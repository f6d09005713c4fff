using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game with no window: loads scene 0 (with the argument "tutorial", the game scene plays
/// the tutorial), then reads one command a line (click NAME,
/// key escape, swipe left|right|up|down, wait SECONDS, show) until the input ends or the game quits.
/// Scripts' Debug.Log lines go to standard error.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Player.Launch(Array.IndexOf(args, "tutorial") >= 0);
        string line;
        while (!Runtime.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            bool done = true;
            switch (words[0])
            {
                case "click": done = Player.Click(argument); break;
                case "key": if (argument == "escape") Player.Escape(); else done = false; break;
                case "swipe": done = Player.Swipe(argument); break;
                case "wait": done = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds); if (done) Player.Wait(seconds); break;
                case "show": Console.Write(Player.Show()); break;
                default: done = false; break;
            }
            if (!done) Console.WriteLine("? " + line.Trim());
        }
        if (Runtime.QuitRequested) Console.WriteLine("The game quit.");
    }
}
