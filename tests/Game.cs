using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the player's own command runner.</summary>
static class Game
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

    /// <summary>A new run, from empty prefs unless the last run's are kept; returns the first screen.</summary>
    public static string Start(string scene = "MainMenu", bool keepPrefs = false)
    {
        if (!keepPrefs) File.Delete(prefs);
        return Capture(() => Host.Start(prefs, scene));
    }

    /// <summary>Runs the commands; returns all they printed, the last screen last.</summary>
    public static string Play(params string[] commands) => Capture(() => Array.ForEach(commands, Host.Command));

    static string Capture(Action run)
    {
        var console = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        try { run(); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("[exception]", screen.ToString());
        return screen.ToString();
    }

    public static Package[] Parcels => Object.FindObjectsOfType<Package>();

    /// <summary>Seeds Random so that the next parcel opened holds this item; item 0 then ends the round.</summary>
    public static void NextItem(int item)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(0, TextOfTutotrial.texts.Length) == item && (item != 0 || Random.Range(0, 2) == 0))
            {
                Random.InitState(seed);
                return;
            }
        }
    }
}
