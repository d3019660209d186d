// Stand-in for the Unity engine (UnityEngine): the phone's parts the tech framework reaches -
// TouchScreenKeyboard (never opened here) and AndroidJavaObject/AndroidJavaClass, a stand-in device that
// answers the calls of GetUniqueDeviceID with this device's android_id.
using System;
using System.Security.Cryptography;

namespace UnityEngine
{
    /// <summary>
    /// Unity's keyboard returns the typed text; in this stub text is always null and done always
    /// false.
    /// </summary>
    public enum TouchScreenKeyboardType
    {
        Default,
    }

    public sealed class TouchScreenKeyboard
    {
        public string text { get; }
        public bool done { get; }
    }

    public class AndroidJavaObject
    {
        // This device's android_id: 16 lowercase hex digits, made once per run.
        private static readonly Lazy<string> s_androidId =
            new Lazy<string>(() => Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());

        private readonly string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return Answer<T>(new AndroidJavaObject("android.app.Activity"));
            }
            return Unanswered<T>("GetStatic", fieldName);
        }

        public T Call<T>(string methodName)
        {
            if (m_className == "android.app.Activity" && methodName == "getContentResolver")
            {
                return Answer<T>(new AndroidJavaObject("android.content.ContentResolver"));
            }
            return Unanswered<T>("Call", methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (m_className == "android.provider.Settings$Secure" && methodName == "getString"
                && args != null && args.Length == 2 && (args[1] as string) == "android_id")
            {
                return Answer<T>(s_androidId.Value);
            }
            return Unanswered<T>("CallStatic", methodName);
        }

        private static T Answer<T>(object value)
        {
            return value is T answer ? answer : default(T);
        }

        /// <summary>
        /// Any call other than the three answered above is only logged and gives default(T) in this
        /// stub, whereas Unity's AndroidJavaObject passes every call on to the Java object.
        /// </summary>
        private T Unanswered<T>(string kind, string member)
        {
            Debug.Log("AndroidJavaObject " + kind + ": " + m_className + "." + member + " (no stand-in; default answer)");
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
