/*
 * Stand-in for Unity's platform services: PlayerPrefs (kept in one file), Application, Input,
 * Screen and Debug. The platform is a desktop one, with no network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Linux in this stub; Unity reports the platform the player is running on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.NotReachable; }
        }

        public static void Quit()
        {
            // Only sets a flag for the host and the process keeps running, unlike Unity's Quit.
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable with a fixed 1280 default here; in Unity Screen.width is read-only and follows
        /// the window.
        /// </summary>
        public static int width { get; set; } = 1280;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (Engine.LogToConsole)
            {
                Console.WriteLine(message);
            }
        }
    }

    public static class Input
    {
        internal static Touch[] s_touches = new Touch[0];
        private static bool s_mouseDown;
        private static bool s_mouseUp;
        private static Vector3 s_mousePosition;

        internal static void Clear()
        {
            s_touches = new Touch[0];
            s_mouseDown = false;
            s_mouseUp = false;
            s_mousePosition = Vector3.zero;
        }

        internal static void SetMouse(bool down, Vector3 position)
        {
            s_mouseUp = s_mouseDown && !down;
            s_mouseDown = down;
            s_mousePosition = position;
        }

        internal static void EndFrame()
        {
            s_touches = new Touch[0];
            s_mouseUp = false;
        }

        public static Touch[] touches
        {
            get { return s_touches; }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is tracked; any other button always reads as up.
            return button == 0 && s_mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_mouseUp;
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static string s_path;
        private static Store s_store;

        /// <summary>The file the values are kept in; by default PlayerPrefs.json beside the program.</summary>
        public static string FilePath
        {
            get { return s_path ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
            set
            {
                s_path = value;
                s_store = null;
            }
        }

        private static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return s_store;
            }
        }

        private static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.Ints[key] = value;
            // Each set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            Save();
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Data.Floats[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data.Strings[key] = value;
            Save();
        }
    }
}
