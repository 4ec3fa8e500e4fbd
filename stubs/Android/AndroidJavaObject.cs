// Stand-in for Unity's Android bridge (AndroidJavaObject / AndroidJavaClass, calls into Java through
// JNI). There is no Java here: the few Java classes the game calls are played by AndroidBridge, and
// any other class or member throws, as a missing one does on a phone.
using System;

namespace UnityEngine
{
    /// <summary>A handle on a Java object (or, for AndroidJavaClass, on a Java class).</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string mClassName;

        internal AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return Cast<T>(fieldName, AndroidBridge.GetStatic(mClassName, fieldName));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidBridge.Invoke(mClassName, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Cast<T>(methodName, AndroidBridge.Invoke(mClassName, methodName, args));
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidBridge.Invoke(mClassName, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Cast<T>(methodName, AndroidBridge.Invoke(mClassName, methodName, args));
        }

        /// <summary>Releases the Java reference; there is none to release.</summary>
        public void Dispose()
        {
        }

        private T Cast<T>(string memberName, object value)
        {
            if (value == null)
            {
                if (default(T) != null)
                {
                    throw new InvalidOperationException(mClassName + "." + memberName + " returns nothing, not " + typeof(T).Name);
                }
                return default(T);
            }
            if (!(value is T))
            {
                throw new InvalidOperationException(mClassName + "." + memberName + " returns " + value.GetType().Name + ", not " + typeof(T).Name);
            }
            return (T)value;
        }
    }

    /// <summary>A handle on a Java class, for its static fields and methods.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
            AndroidBridge.CheckClass(className);
        }
    }
}
