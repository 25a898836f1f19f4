// Stand-in for the engine's Java bridge on the phone (AndroidJavaClass / AndroidJavaObject): the activity
// stand-in prints each call as "Android <method> <args>" and grants the camera permission.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public void Dispose()
        {
        }

        private static void Print(string methodName, object[] args)
        {
            string line = "Android " + methodName;
            if (args != null)
            {
                foreach (object a in args)
                {
                    line += " " + a;
                }
            }
            Host.Print(line);
        }

        // Objects (the activity) come back as new stand-ins; the camera permission is granted.
        private static T Answer<T>(string name)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)new AndroidJavaObject(name);
            }
            if (name == "requestCameraPermission" && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                return (T)Convert.ChangeType(true, typeof(T));
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
