// Stand-in for Unity's AndroidJavaObject: a Java object of the device stand-in (stubs/Android), called by method name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly Type javaClass;
        protected readonly object javaObject;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = FindClass(className);
            javaObject = Activator.CreateInstance(javaClass, Unwrap(args));
        }

        protected AndroidJavaObject(Type javaClass, object javaObject)
        {
            this.javaClass = javaClass;
            this.javaObject = javaObject;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(javaObject, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(javaObject, methodName, args));
        }

        // The Java classes the device has, by their Java names.
        protected static Type FindClass(string className)
        {
            switch (className)
            {
                case "com.unity3d.player.UnityPlayer":
                    return typeof(Android.UnityPlayer);
                case "com.zongyi.zysdk.unity.ZYSDKU3D":
                    return typeof(Android.ZYSDKU3D);
                case "java.util.HashMap":
                    return typeof(Android.HashMap);
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        // Calls the public method of that name and argument count: static when target is null.
        protected object Invoke(object target, string methodName, object[] args)
        {
            object[] javaArgs = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo method in javaClass.GetMethods(flags))
            {
                // The first match on name and argument count wins, with argument types never
                // compared; Unity instead chooses the Java method whose signature fits the
                // arguments' types.
                if (method.Name == methodName && method.GetParameters().Length == javaArgs.Length)
                {
                    // Exceptions from the called method pass through as they are, where Unity
                    // reports Java exceptions as AndroidJavaException.
                    return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, javaArgs, null);
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + javaClass.Name + "." + methodName);
        }

        // Java objects come back to C# wrapped in an AndroidJavaObject, other values as they are.
        protected static T Wrap<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }

        static object[] Unwrap(object[] args)
        {
            if (args == null)
            {
                return new object[0];
            }
            object[] javaArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject wrapped = args[i] as AndroidJavaObject;
                javaArgs[i] = wrapped != null ? wrapped.javaObject : args[i];
            }
            return javaArgs;
        }
    }
}
