// Stand-in for Unity's AndroidJavaClass: a Java class of the device stand-in (stubs/Android), its static fields and methods.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// Only names FindClass maps resolve; Unity would find any Java class the device has.
        /// </summary>
        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                throw new AndroidJavaException("java.lang.NoSuchFieldError: " + javaClass.Name + "." + fieldName);
            }
            return Wrap<T>(field.GetValue(null));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(null, methodName, args));
        }
    }
}
