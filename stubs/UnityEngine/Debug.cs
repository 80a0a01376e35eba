// Stand-in for Unity's Debug: messages go to standard error and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            Application.Logged(text, type);
        }

        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }
    }
}
