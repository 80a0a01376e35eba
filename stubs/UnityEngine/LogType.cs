// Stand-in for Unity's LogType.
namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Warning,
        Log,
    }
}
