using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// On-screen debug overlay: the watched values ("Name: value"), the last logged messages, and the
/// "Profile" toggle that switches DebugProfile on. Instance is set in Awake, before
/// WatchVarsMgr is first touched in Update, because WatchVarsMgr registers its watches here.
/// </summary>
public class DebugConsole : MonoBehaviour
{
    /// <summary>
    /// Only this many of the latest messages are kept.
    /// </summary>
    const int _MaxMessages = 10;
    const float _LineHeight = 20;

    public static DebugConsole Instance;

    /// <summary>
    /// Static, because WatchVarsMgr registers its watches only once, so a console created later
    /// still shows them.
    /// </summary>
    static Dictionary<string, WatchVar> _WatchVars = new Dictionary<string, WatchVar>();
    static List<string> _Messages = new List<string>();

    public static void Log(string message)
    {
        _Messages.Add(message);
        if (_Messages.Count > _MaxMessages)
        {
            _Messages.RemoveAt(0);
        }
    }

    public void AddWatchVarToTable(string name, WatchVar watch)
    {
        _WatchVars[name] = watch;
    }

    void Awake()
    {
        Instance = this;
        Application.logMessageReceived += (condition, stackTrace, type) => Log(condition);
    }

    void Update()
    {
        WatchVarsMgr.Instance.Update(Time.deltaTime);
    }

    void OnGUI()
    {
        ProfileToggle profile = Singleton<ProfileToggle>.Instance;
        profile.Toggle = GUI.Toggle(new Rect(20, 20, 200, _LineHeight), profile.Toggle, "Profile");

        float y = Screen.height / 2;
        foreach (WatchVar watch in _WatchVars.Values)
        {
            GUI.Label(new Rect(20, y, 400, _LineHeight), watch.Name + ": " + watch.GetValue());
            y += _LineHeight;
        }
        foreach (string message in _Messages)
        {
            GUI.Label(new Rect(20, y, 800, _LineHeight), message);
            y += _LineHeight;
        }
    }
}
