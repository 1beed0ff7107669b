// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject): there is no Java
// here. Objects keep the calls made on them; an activity's startActivity prints the intent it was given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>Records the call; like the Intent's setters, returns the object itself.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<AndroidJavaObject>(methodName, args);
            if (methodName == "startActivity") Console.WriteLine(className + "." + calls.Last());
        }

        public override string ToString() => className + " " + string.Join(" ", calls);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }
}
