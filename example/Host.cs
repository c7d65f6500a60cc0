// The start: the engine host's part. It registers the game's scenes, loads the main menu, and plays
// frames and input from commands typed on standard input, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    const float FrameLength = 1f / 50;

    public static void Main(string[] args)
    {
        Start(Path.Combine(AppContext.BaseDirectory, "prefs.txt"), args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Starts a run from the prefs saved in the file, at the menu or at the named scene.</summary>
    public static void Start(string prefsFile, string firstScene = "MainMenu")
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        PlayerPrefs.Load(prefsFile);
        Engine.AddScene("MainMenu", Scenes.MainMenu);
        Engine.AddScene("Level1", () => Scenes.Level(true));
        Engine.AddScene("Level2", () => Scenes.Level(false));
        Engine.AddScene("Level3", () => Scenes.Level(false));
        Application.LoadLevel(firstScene);
        Play(null);
    }

    /// <summary>Runs one command line: click NAME, key NAME, tap N, wait S, achieve I or quit.</summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length == 2 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case "click" when arg != null:
                var button = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == arg)?.gameObject.GetComponentInChildren<Button>();
                if (button == null) Console.WriteLine("no button " + arg + " on the screen");
                else Play(button.onClick.Invoke);
                return;
            case "key" when Enum.TryParse(arg, true, out KeyCode key) && Enum.IsDefined(key):
                Input.Press(key);
                Play(null);
                return;
            case "tap" when int.TryParse(arg, out int n) && n >= 0:
                var parcels = Object.FindObjectsOfType<Package>();
                if (n > parcels.Length) Console.WriteLine("no parcel " + n + " on the belt");
                else
                {
                    // Parcel n's position, or for 0 a point beside the belt.
                    Input.Tap(n == 0 ? new Vector3(0, 5, 0) : parcels[n - 1].transform.position);
                    Play(null);
                }
                return;
            case "wait" when float.TryParse(arg, out float seconds) && seconds >= 0:
                for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--) Engine.Frame(FrameLength);
                PrintScreen();
                return;
            case "achieve" when int.TryParse(arg, out int index):
                if (!AchievementsManager.Instance || index < 0 || index >= AchievementsManager.Instance.AchievesCount)
                    Console.WriteLine("no achievement " + arg);
                else Play(() => AchievementsManager.Instance.ShowAchievementBanner(index));
                return;
            case "quit" when arg == null:
                Engine.quit = true;
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
    }

    /// <summary>The frame with the input, then the frame the screen shows.</summary>
    static void Play(Action input)
    {
        Engine.Frame(FrameLength, input);
        Engine.Frame(FrameLength);
        PrintScreen();
    }

    static void PrintScreen()
    {
        Console.WriteLine("== " + Application.loadedLevelName + " ==");
        Line("panels", Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("Panel")).Select(t => t.name));
        // A button whose name repeats on the screen is named by its parent, which click also takes.
        var buttons = Object.FindObjectsOfType<Button>();
        Line("buttons", buttons.Select(b => buttons.Count(o => o.name == b.name) > 1 ? b.transform.parent.name : b.name));
        Line("labels", Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "").Select(t => t.name + ": " + t.text));
        Line("images", Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite).Select(i =>
            i.transform.parent.name + "/" + i.name + ": " + i.sprite.name + (i.color.a < 1 ? " (" + i.color.a * 100 + "% opacity)" : "")));
        if (Stats.Instance)
        {
            Line("parcels", Object.FindObjectsOfType<Package>().Select((p, i) =>
                "#" + (i + 1) + " at x=" + p.transform.position.x.ToString("0.0") + (p.choiseOfAction.activeSelf ? " (menu open)" : "")));
            Console.WriteLine("belt speed: " + Stats.Instance.conveyerSpeed);
        }
        Console.WriteLine("time scale: " + Time.timeScale.ToString("0.###"));
        Line("sounds", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name));
    }

    static void Line(string title, IEnumerable<string> items) => Console.WriteLine(title + ": " + string.Join(", ", items));
}
