// Stand-in for Firebase Analytics (Firebase.Analytics): there is no analytics server; each call writes one
// log line with its arguments while collection is enabled (the default). May be called from any thread.
using System.Globalization;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        private static volatile bool s_collectionEnabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            s_collectionEnabled = enabled;
            Debug.Log("FirebaseAnalytics.SetAnalyticsCollectionEnabled: " + enabled);
        }

        public static void SetUserId(string userId)
        {
            Write("SetUserId: " + userId);
        }

        public static void SetUserProperty(string name, string property)
        {
            Write("SetUserProperty: " + name + "=" + property);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Write("SetCurrentScreen: " + screenName + " (" + screenClass + ")");
        }

        public static void LogEvent(string name)
        {
            Write("LogEvent: " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Write("LogEvent: " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Write("LogEvent: " + name + " " + parameterName + "=" + parameterValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void LogEvent(string name, string parameterName, float parameterValue)
        {
            Write("LogEvent: " + name + " " + parameterName + "=" + parameterValue.ToString(CultureInfo.InvariantCulture));
        }

        private static void Write(string line)
        {
            // Only writes a log line, where the Firebase SDK records the event for sending. While
            // collection is off nothing is written, in keeping with the SDK dropping events then.
            if (!s_collectionEnabled) return;
            Debug.Log("FirebaseAnalytics." + line);
        }
    }
}
