// Stand-in for Unity's GameObject: components, active state, layer, tag, lookups and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        public int layer;
        /// <summary>
        /// A plain field that accepts any string, where Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            AddComponentSilently(typeof(Transform));
            if (live)
            {
                Player.Refresh(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || destroyed)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue != value)
            {
                activeSelfValue = value;
                Player.Refresh(this);
            }
        }

        internal Component AddComponentSilently(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            Player.Refresh(this);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Player.Deactivate(mb);
                Player.Destroyed(mb);
            }
            components.Remove(c);
            c.destroyed = true;
            all.Remove(c);
        }

        internal void DestroyTree()
        {
            transform.SetParent(null, false);
            var tree = transform.Tree().Select(t => t.gameObject).ToList();
            foreach (GameObject go in tree)
            {
                go.activeSelfValue = false;
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToList())
                {
                    go.RemoveComponent(c);
                }
                go.destroyed = true;
                all.Remove(go);
            }
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy || isAsset)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Walks every ancestor whether active or not; Unity's default skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                Player.Call(mb, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // A leading slash is dropped, so "/A/B" also matches B under a non-root A; in Unity a
            // leading slash anchors the path at a root object.
            return all.OfType<GameObject>().FirstOrDefault(go => !go.isAsset && go.activeInHierarchy
                && (go.name == name || (name.Contains("/") && ("/" + go.transform.Path()).EndsWith("/" + name.TrimStart('/')))));
        }
    }
}
