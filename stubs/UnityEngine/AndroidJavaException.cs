// Stand-in for Unity's AndroidJavaException: a Java exception (unknown class, method or field) thrown through the bridge.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
