// Stand-in for the Unity engine (UnityEngine): time, input, screen, scene loading, saved settings and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { None, R }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        internal const float FrameLength = 0.02f;
        internal static double scaledTime;
        public static float timeScale = 1f;
        /// <summary>
        /// In this stub every frame lasts a fixed 0.02 s before timeScale, whereas Unity's
        /// deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => FrameLength * timeScale;
        public static float unscaledDeltaTime => FrameLength;
        public static float time => (float)scaledTime;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => World.RequestLoad(Host.NameOf(index));
        public static void LoadLevel(string name) => World.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) => World.RequestLoad(name);
        /// <summary>
        /// Only prints the address to the console; Unity opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string file;
        static bool dirty;

        internal static void Load(string path)
        {
            file = path;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
            dirty = false;
        }

        public static void Save()
        {
            if (!dirty || file == null) return;
            File.WriteAllText(file, JsonSerializer.Serialize(store));
            dirty = false;
        }

        public static int GetInt(string key) => store.ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) { store.ints[key] = value; dirty = true; }
        public static string GetString(string key) => store.strings.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) { store.strings[key] = value; dirty = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.WriteLine(message);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    // Only named in a using by the scripts.
    internal static class SceneManager { }
}
