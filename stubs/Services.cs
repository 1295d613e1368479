// Stand-in for the Unity engine's services that the scripts call: Time, PlayerPrefs, Input,
// Screen, Debug, Application and SceneManager.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // Both scaled by timeScale; the host's frame advances them.
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    // One store for the process; a missing key reads 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return store.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return store.TryGetValue(key, out object value) && value is float number ? number : 0f;
        }

        public static void SetInt(string key, int value)
        {
            store[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            store[key] = value;
        }

        // host
        public static void DeleteAll()
        {
            store.Clear();
        }
    }

    public enum KeyCode
    {
        Mouse0
    }

    public static class Input
    {
        internal static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        // host: the mouse goes down at that place for one frame.
        public static void Tap(Vector3 position)
        {
            mousePosition = position;
            pressed = true;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Mouse0 && pressed;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame the old scene goes and the host's scene of that index is built.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.loading = sceneBuildIndex;
        }
    }
}
