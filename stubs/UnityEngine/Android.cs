// Stand-in for the engine's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): there
// is no Java side, so every call does nothing; a call that returns a Java object returns a blank
// one (the activity, a context), and any other call the default value.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Blank<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(methodName); }
        public T GetStatic<T>(string fieldName) { return Blank<T>(fieldName); }

        static T Blank<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
