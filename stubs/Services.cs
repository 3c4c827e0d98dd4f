// Stand-in for the Unity engine (UnityEngine): time, keyboard input, in-memory PlayerPrefs, Resources,
// JsonUtility, Application and SceneManager scene loading, Debug logging to stdout and the screen size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        F
    }

    public static class Input
    {
        /// <summary>True during the frame after Host.ReleaseKey(key).</summary>
        public static bool GetKeyUp(KeyCode key) => World.keys.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A registered prefab, else Resources/path.json or .txt beside the program as a TextAsset, else null.</summary>
        public static Object Load(string path)
        {
            if (World.prefabs.TryGetValue(path, out var prefab)) return prefab;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new() { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Application
    {
        public static bool quitRequested;

        public static int loadedLevel => World.sceneIndex;
        public static string loadedLevelName => World.sceneName;

        /// <summary>The load happens at the end of the current frame (of the next Step if asked between Steps).</summary>
        public static void LoadLevel(int index) => World.pendingLoad = index;
        public static void LoadLevel(string name) => World.pendingLoad = name;
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
    }
}
