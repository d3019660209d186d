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

        /// <summary>The length of the current frame in seconds.</summary>
        public static float deltaTime { get; internal set; }

        /// <summary>Game time in seconds since the start.</summary>
        public static float time { get { return (float)s_time; } }

        /// <summary>Seconds since the start (advanced with the frames here).</summary>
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
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        private static string s_persistentDataPath;

        /// <summary>False: this is a player, not the editor.</summary>
        public static bool isEditor { get { return false; } }

        /// <summary>The folder for saved data: a folder under the temp dir unless set (host, tests);
        /// created when read.</summary>
        public static string persistentDataPath
        {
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
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>Writes the URL to the log.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>Logs it and sets PlayerLoop.QuitRequested (the host stops).</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerLoop.QuitRequested = true;
        }
    }

    /// <summary>Writes one line per call to the current Console.Out.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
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
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        /// <summary>True during the frame after PlayerLoop.PressKey(key).</summary>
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
