// Stand-in for Unity's bridge to Java, not the bridge itself: each call goes to the C# class with the
// Java class's full name, in this assembly (see AndroidSdk.cs).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object instance;
        internal readonly Type type;

        internal AndroidJavaObject(object instance, Type type)
        {
            this.instance = instance;
            this.type = type;
        }

        public T Call<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);

        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, typeof(AndroidJavaClass).Assembly.GetType(className, true)) { }
    }
}
