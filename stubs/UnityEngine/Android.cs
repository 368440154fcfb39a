// Stand-in for Unity's Android Java bridge: no Java runs here. Each call is recorded and logged;
// Call<AndroidJavaObject> returns the object itself, GetStatic<string> the field's name, GetStatic and
// CallStatic of an object a new recorded object, and java.io.File's exists asks the real file system.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<(AndroidJavaObject target, string method, object[] args)> calls = new List<(AndroidJavaObject, string, object[])>();
        readonly string className;
        readonly object[] constructorArgs;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            constructorArgs = args;
        }

        public override string ToString()
        {
            return constructorArgs.Length == 0 ? className : className + "(" + string.Join(", ", constructorArgs) + ")";
        }

        object Record(string method, object[] args)
        {
            calls.Add((this, method, args));
            Debug.Log("Android " + this + "." + method + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a)) + ")");
            if (className == "java.io.File" && method == "exists")
            {
                return File.Exists((string)constructorArgs[0]);
            }
            return null;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = Record(methodName, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : result is T value ? value : default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record(fieldName, new object[0]);
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
