// Stand-in for Unity's WaitForEndOfFrame: a marker the coroutine runner resumes after OnGUI.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame
    {
    }
}
