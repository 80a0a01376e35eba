// Stand-in for the Unity player loop: settings the host gives, message dispatch by name, and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static string DataPath = "saves";
        public static SystemLanguage Language = SystemLanguage.English;
        public static int Seed;
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;
        public static string ParamsFile;

        static readonly List<Action> posted = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Brings each behaviour under this object in line with its active state: Awake on first
        /// activation, OnEnable when it becomes active and enabled, OnDisable when it stops being so.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Transform t in go.transform.Tree().ToList())
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Refresh(mb);
                }
            }
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go.isAsset)
            {
                return;
            }
            if (go.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (go.activeInHierarchy && mb.enabled && !mb.isOn)
            {
                mb.isOn = true;
                Call(mb, "OnEnable", null);
            }
            Deactivate(mb);
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (mb.isOn && !(mb.gameObject.activeInHierarchy && mb.enabled))
            {
                mb.isOn = false;
                Call(mb, "OnDisable", null);
            }
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            if (mb.awoken)
            {
                Call(mb, "OnDestroy", null);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a message by name if the behaviour has it; an exception is logged and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(mb.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        static List<MonoBehaviour> Live()
        {
            return Object.all.OfType<MonoBehaviour>().Where(mb => mb.isOn).ToList();
        }

        static void Each(string message, bool startedOnly = true)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.isOn && (mb.started || !startedOnly))
                {
                    Call(mb, message, null);
                }
            }
        }

        public static void Post(Action action)
        {
            posted.Add(action);
        }

        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null)
                {
                    Debug.LogWarning("SendMessage: no object " + objectName);
                }
                else
                {
                    go.SendMessage(method, arg);
                }
            });
        }

        public static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in Live())
            {
                Call(mb, method, arg);
            }
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            if (Step(coroutine))
            {
                coroutines.Add(coroutine);
            }
        }

        static bool Step(Coroutine c)
        {
            // Unity stops coroutines only when the object is deactivated or destroyed. Here a
            // coroutine also ends once its behaviour is off (isOn false), which Deactivate also
            // sets when the behaviour is merely disabled.
            if (!c.owner.isOn)
            {
                return false;
            }
            try
            {
                if (!c.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("coroutine: " + e);
                return false;
            }
            // Any yielded value other than WaitForEndOfFrame resumes the coroutine on the next
            // frame, whereas Unity honours waits such as WaitForSeconds or a nested coroutine.
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.Where(c => c.atEndOfFrame == endOfFrame).ToList())
            {
                if (!Step(c))
                {
                    coroutines.Remove(c);
                }
            }
        }

        /// <summary>
        /// One frame: queued messages, Start, FixedUpdate, physics, Update, coroutines, OnGUI,
        /// end-of-frame coroutines.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            List<Action> queue = posted.ToList();
            posted.Clear();
            foreach (Action action in queue)
            {
                action();
            }
            List<MonoBehaviour> starting;
            while ((starting = Live().Where(mb => !mb.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in starting)
                {
                    if (mb.isOn && !mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
                }
            }
            // Unity runs FixedUpdate and the physics step zero or more times at a fixed timestep.
            // Here both run exactly once per frame with the frame's own delta time, and there is
            // no LateUpdate.
            Each("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Each("Update");
            RunCoroutines(false);
            GUI.BeginFrame();
            // Unity calls OnGUI several times a frame, once per GUI event such as Layout and
            // Repaint; here it is called once.
            Each("OnGUI");
            GUI.EndFrame();
            RunCoroutines(true);
            Input.EndFrame();
        }
    }
}
