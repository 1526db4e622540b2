// Stand-in for UnityEngine's Java bridge (AndroidJavaObject, AndroidJavaClass): no Java runs; every
// new object and method call is printed as "android: new <class>(<args>)" and
// "android: <class>.<method>(<args>)".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
            HostLog.Write("android: new " + className + "(" + Join(args) + ")");
        }

        // A class is not constructed, so nothing is printed.
        protected AndroidJavaObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Result<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Result<T>(methodName);
        }

        // A string field reads as its own name; an object field is an object named after the field.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(fieldName);
            }
            return Result<T>(fieldName);
        }

        public override string ToString()
        {
            return ClassName;
        }

        private void Print(string methodName, object[] args)
        {
            HostLog.Write("android: " + ClassName + "." + methodName + "(" + Join(args) + ")");
        }

        private static string Join(object[] args)
        {
            string[] parts = new string[args == null ? 0 : args.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = args[i] == null ? "null" : args[i].ToString();
            }
            return string.Join(", ", parts);
        }

        // Object results are new objects of this class so calls can be chained.
        private T Result<T>(string memberName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(ClassName);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)memberName;
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
