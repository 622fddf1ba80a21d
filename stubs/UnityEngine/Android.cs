// Stand-in of Unity 4's AndroidJavaClass/AndroidJavaObject, reaching a stand-in of the device's
// activity (UnityPlayer.currentActivity). "startLoginActivity" signs in Engine.AndroidUserName
// (null: nothing happens) and, on the next frame, calls back login(name) on the first active
// object that has that method, as the device's UnitySendMessage does. "startPayActivity" never
// answers, so a purchase stays unpaid. Other calls reach nothing; every call is logged.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_className;
        internal readonly bool m_isActivity;

        internal AndroidJavaObject(string className, bool isActivity)
        {
            m_className = className;
            m_isActivity = isActivity;
        }

        public void Call(string methodName, params object[] args)
        {
            string call = m_className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")";
            if (m_isActivity && methodName == "startLoginActivity")
            {
                if (Engine.AndroidUserName == null)
                {
                    Debug.Log("Android: " + call + ": no user signs in");
                    return;
                }
                Debug.Log("Android: " + call + ": signs in " + Engine.AndroidUserName);
                Engine.QueueDeviceCallback("login", Engine.AndroidUserName);
            }
            else if (m_isActivity && methodName == "startPayActivity")
            {
                Debug.Log("Android: " + call + ": the pay activity opens and never answers");
            }
            else
            {
                Debug.Log("Android: " + call + ": reaches nothing");
            }
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" &&
                typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject("currentActivity", true);
            Debug.Log("Android: " + m_className + "." + fieldName + ": no such static field");
            return default;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { }
    }
}
