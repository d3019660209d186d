// Stand-in for the Unity engine (UnityEngine): the player's environment - Time (advanced by
// PlayerLoop.RunFrame), Screen (a 720x1280 phone), Application, Debug (to standard output) and Input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static double s_realtime;

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup { get { return (float)s_realtime; } }

        public static int frameCount { get; internal set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds;
            s_time += seconds;
            s_realtime += seconds;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            s_time = 0;
            s_realtime = 0;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720x1280 here; Unity reports the real screen.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        private static string s_persistentDataPath;

        public static bool isEditor { get { return false; } }

        // A folder under the temp dir unless set (host, tests); created when read.
        public static string persistentDataPath
        {
            // Unity's persistentDataPath is read-only; this one can be set.
            get
            {
                string path = s_persistentDataPath ?? Path.Combine(Path.GetTempPath(), "UnityStandIn", "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            set { s_persistentDataPath = value; }
        }

        public static NetworkReachability internetReachability
        {
            // Always reachable here; Unity reports the device's connection.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // Only logs; Unity opens the URL.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Unity ends the player; here only a flag is set, which the host's input loop checks.
            PlayerLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("", string.Format(format, args));
        }

        private static void Write(string prefix, object message)
        {
            Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        // True during the frame after PlayerLoop.PressKey(key).
        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_pending.Add(key);
        }

        internal static void BeginFrame()
        {
            s_down.UnionWith(s_pending);
            s_pending.Clear();
        }

        internal static void EndFrame()
        {
            s_down.Clear();
        }

        internal static void Clear()
        {
            s_pending.Clear();
            s_down.Clear();
        }
    }
}
