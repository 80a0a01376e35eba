// Stand-in for Unity's Application: a device build (not the editor), language and folders from the host's settings.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isEditor
        {
            // Fixed at false, so code always takes its device path; Unity gives true inside the
            // editor.
            get { return false; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return Player.Language; }
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Player.DataPath).FullName; }
        }

        public static string temporaryCachePath
        {
            get { return Directory.CreateDirectory(Path.Combine(Player.DataPath, "cache")).FullName; }
        }

        internal static void Logged(string text, LogType type)
        {
            if (logMessageReceived != null)
            {
                logMessageReceived(text, string.Empty, type);
            }
        }
    }
}
