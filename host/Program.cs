// The start: does the Unity player's part — settings from the options, the Main view, frames at 60 a second, and the player's commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android;
using UnityEngine;

/// <summary>
/// Reads options as name-value pairs, loads the Game assembly and the Main prefab, then runs
/// commands from standard input, each of which advances the game by whole frames of FrameTime.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/60 s; wait turns seconds into frames with it, so "wait 0.5" runs 0.5 / (1/60)
    /// = 30 frames.
    /// </summary>
    const float FrameTime = 1f / 60f;

    public static int Main(string[] args)
    {
        // The invariant culture makes float.Parse and the "0.00" formats use '.' whatever the
        // machine's locale is; the default thread culture also covers threads created later.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A trailing name with no value is skipped, because i + 1 < args.Length fails, so for
        // ["--seed", "5", "--data"] only the seed is set.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            switch (args[i])
            {
                case "--data":
                    Player.DataPath = value;
                    break;
                case "--lang":
                    // Enum.Parse is case-sensitive and throws on a name that is not a
                    // SystemLanguage member.
                    Player.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value);
                    break;
                case "--params":
                    Player.ParamsFile = value;
                    break;
                case "--seed":
                    Player.Seed = int.Parse(value);
                    break;
                case "--screen":
                    // "720x1280" gives width 720 and height 1280; a value without 'x' leaves
                    // size[1] missing, and reading it throws.
                    string[] size = value.Split('x');
                    Player.ScreenWidth = int.Parse(size[0]);
                    Player.ScreenHeight = int.Parse(size[1]);
                    break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    // Exit code 2 means an unknown option, reported before anything is loaded.
                    return 2;
            }
        }
        Assembly.Load("Game");
        GameObject scene = Resources.Load<GameObject>("Main");
        UnityEngine.Object.Instantiate(scene);
        // A scene is no asset in Unity: only its instance stays loaded (Resources.FindObjectsOfTypeAll).
        UnityEngine.Object.DestroyImmediate(scene);
        // The focus and unpause messages go out first, then one frame runs before any command is
        // read.
        Player.Broadcast("OnApplicationFocus", true);
        Player.Broadcast("OnApplicationPause", false);
        Frames(1);
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            // Empty entries are dropped, so "tap  Play" gives ["tap", "Play"]; a blank line or a
            // first word starting with '#' is skipped as a comment.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // rest is the trimmed text after the command word, so "tap Menu/Play Button" passes
            // "Menu/Play Button" and names may hold spaces.
            Command(words, line.Trim().Substring(words[0].Length).Trim());
        }
        // At quit or at the end of input, the game gets a pause message and PlayerPrefs are saved
        // before exit code 0.
        Player.Broadcast("OnApplicationPause", true);
        PlayerPrefs.Save();
        return 0;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame(FrameTime);
        }
    }

    static void Command(string[] words, string rest)
    {
        switch (words[0])
        {
            case "wait":
                // The count is rounded: "wait 0.01" gives 0.6, which becomes 1 frame; a negative
                // time runs no frame.
                Frames((int)Math.Round(float.Parse(rest) / FrameTime));
                break;
            case "tap":
                Tap(rest);
                break;
            case "drag":
                // The drag releases unless a fourth word is exactly "hold"; a missing DX or DY
                // makes words[1] or words[2] throw.
                Drag(float.Parse(words[1]), float.Parse(words[2]), words.Length < 4 || words[3] != "hold");
                break;
            case "release":
                // The pointer is lifted where the last drag left it.
                Input.SetMouse(Input.mousePosition, false);
                Frames(1);
                break;
            case "ad":
                // "ad 1" clicks the interstitial and any other value closes it; the frame still
                // runs when no interstitial is shown.
                if (!Device.AnswerInterstitial(words[1] == "1"))
                {
                    Console.Error.WriteLine("no interstitial is shown");
                }
                Frames(1);
                break;
            case "rate":
                if (!Device.ConfirmRate())
                {
                    Console.Error.WriteLine("no rating dialog is shown");
                }
                Frames(1);
                break;
            case "show":
                // The dump goes to standard output and the "--- shown" marker to standard error,
                // and no frame runs.
                ScreenPrinter.Print(Console.Out);
                Console.Error.WriteLine("--- shown");
                break;
            default:
                // Unknown commands are only reported and reading goes on, unlike unknown options,
                // which end the run.
                Console.Error.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// True when any MonoBehaviour on the object has a parameterless instance method OnClick,
    /// public or not.
    /// </summary>
    static bool Clickable(GameObject go)
    {
        return go.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethod("OnClick",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
    }

    /// <summary>
    /// Taps the active object whose path ends with the name and that answers OnClick (or the button
    /// under a label), else the IMGUI control with that text.
    /// </summary>
    static void Tap(string name)
    {
        // Objects are tried in ActiveObjects order. A name matches the whole path or its end after
        // '/', so "Play" matches "Menu/Play" but not "Menu/Replay". A match that is not clickable
        // but has a UIEventListener on itself or a parent is swapped for that listener's object,
        // and the first clickable result wins.
        GameObject target = ScreenPrinter.ActiveObjects()
            .Where(go => ScreenPrinter.PathOf(go) == name || ScreenPrinter.PathOf(go).EndsWith("/" + name))
            .Select(go => go.GetComponentInParent<UIEventListener>() != null && !Clickable(go) ? go.GetComponentInParent<UIEventListener>().gameObject : go)
            .FirstOrDefault(Clickable);
        if (target != null)
        {
            // SendMessage calls OnClick on every component of the target that has one.
            target.SendMessage("OnClick");
        }
        else if (!GUI.Click(name))
        {
            Console.Error.WriteLine("nothing to tap: " + name);
        }
        // One frame runs after every tap, whether or not something was found.
        Frames(1);
    }

    /// <summary>
    /// Presses at the launcher's point on screen, moves by dx, dy over a few frames and releases
    /// (or keeps holding, for `drag DX DY hold`, till `release`); outside a game (no launcher shown)
    /// it only says so.
    /// </summary>
    static void Drag(float dx, float dy, bool release)
    {
        if (UI_Launcher.Instance == null || !UI_Launcher.Instance.gameObject.activeInHierarchy)
        {
            Console.Error.WriteLine("no launcher to drag from");
            Frames(1);
            return;
        }
        // The launcher's position in the UI camera's world is taken to viewport coordinates, then
        // to the main camera's screen pixels, where the press starts.
        Vector3 start = Camera.main.ViewportToScreenPoint(UICamera.mainCamera.WorldToViewportPoint(UI_Launcher.Instance.transform.position));
        // The press is held for one frame before moving, so the game sees the press apart from the
        // motion.
        Input.SetMouse(start, true);
        Frames(1);
        const int steps = 10;
        // Each step moves a tenth of the offset: with dx 100 the pointer sits at +10, +20 … +100,
        // one frame each, so a full drag takes 1 + 10 + 1 = 12 frames, or 11 with hold.
        for (int i = 1; i <= steps; i++)
        {
            Input.SetMouse(start + new Vector3(dx, dy, 0) * i / steps, true);
            Frames(1);
        }
        if (release)
        {
            Input.SetMouse(start + new Vector3(dx, dy, 0), false);
            Frames(1);
        }
    }
}
