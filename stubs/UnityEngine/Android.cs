// Android SDK stand-in (plain): records each call. Billing answers unpaid, the way the SDK answers
// the game: "pay" sends PayReturn("-1") and "appchinabuy" sends appChinaBuyCallback("0") to the
// GameObject "Main Camera2". Share, install and init calls are only recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // "class.method(arg, arg)" for each call, in order.
        public static List<string> Calls = new List<string>();

        protected string mClassName;

        public AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "pay")
            {
                Answer("PayReturn", "-1");
            }
            else if (methodName == "appchinabuy")
            {
                Answer("appChinaBuyCallback", "0");
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(mClassName + "." + fieldName);
            }
            return default(T);
        }

        void Record(string methodName, object[] args)
        {
            Calls.Add(mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        static void Answer(string message, string value)
        {
            GameObject go = GameObject.Find("Main Camera2");
            if (go != null)
            {
                go.SendMessage(message, value);
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
