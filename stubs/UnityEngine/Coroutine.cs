// Stand-in for Unity's Coroutine: an iterator the player steps once a frame.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
