// Stand-in for Unity's MonoBehaviour: the game's scripts; the player calls their messages by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool isOn;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Player.StartCoroutine(coroutine);
            return coroutine;
        }
    }
}
