// Stand-in for the phone: AndroidJavaClass/AndroidJavaObject print each call made into Java
// and return default values (there is no Android runtime here); calls on the ad SDK's plugin object are
// also handed to its stand-in (stubs/Other/AdmofiPlugin.cs).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Record("<init>", args);
        }

        protected void Record(string method, object[] args)
        {
            string call = m_ClassName + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")";
            Console.WriteLine("[Android] " + call);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (m_ClassName == AdmofiPlugin.Instance) AdmofiPlugin.Call(methodName, args);
        }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Default<T>(methodName); }
        public T GetStatic<T>(string fieldName) { Record(fieldName, null); return Default<T>(fieldName); }

        T Default<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + member);
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
