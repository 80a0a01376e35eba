// Stand-in for Unity's Object: names, instantiation with serialised fields, destruction and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;

        public Object()
        {
            all.Add(this);
        }

        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        /// <summary>
        /// Clones a GameObject hierarchy (or a component's whole object): fresh component instances
        /// get the original's serialised fields, with references into the hierarchy remapped.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            Component asComponent = original as Component;
            GameObject source = asComponent != null ? asComponent.gameObject : original as GameObject;
            if (source == null)
            {
                // Objects that are not GameObjects or components are copied through a constructor
                // taking the original, as Material has; Unity clones any Object natively, but here
                // a type without such a constructor makes Activator throw.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), original);
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            foreach (Transform t in clone.transform.Tree())
            {
                t.gameObject.isAsset = false;
            }
            clone.transform.SetParent(parent, false);
            return asComponent != null ? map[asComponent] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.isAsset = true;
            go.activeSelfValue = source.activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            Transform st = source.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.AddComponentSilently(c.GetType());
                }
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneTree(st.GetChild(i).gameObject, map);
                child.transform.SetParent(t, false);
            }
            return go;
        }

        static bool Serialised(FieldInfo f, bool stub)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return stub || f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField");
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (Serialised(f, stub) && Copy(f.GetValue(from), f.FieldType, map, out object value))
                {
                    f.SetValue(to, value);
                }
            }
        }

        static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // A null array, list or serialisable class stays null in the clone, whereas Unity's
            // serialiser gives the clone an empty array or list or a new instance.
            if (value == null || type.IsValueType || value is string || value is AnimationCurve)
            {
                return true;
            }
            if (value is Object o)
            {
                result = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!Copy(array.GetValue(i), type.GetElementType(), map, out object item))
                    {
                        return false;
                    }
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    if (!Copy(item, type.GetGenericArguments()[0], map, out object copied))
                    {
                        return false;
                    }
                    list.Add(copied);
                }
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (Serialised(f, false) && Copy(f.GetValue(value), f.FieldType, map, out object item))
                    {
                        f.SetValue(copy, item);
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }

        public static void Destroy(Object obj)
        {
            // Unity defers Destroy until the end of the current frame, but this stub destroys at
            // once, so the object already compares equal to null on the caller's next line.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c)
            {
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                obj.destroyed = true;
                all.Remove(obj);
            }
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = all.OfType<Component>().Where(c => type.IsInstanceOfType(c) && !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy).ToList();
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array[i] = found[i];
            }
            return array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }
}
