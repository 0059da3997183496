// Stand-in for Unity's Application, RuntimePlatform, SystemInfo, Debug, PlayerPrefs (a JSON file) and SceneManagement.SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Always Linux here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string deviceName => Environment.MachineName;
    }

    public static class Debug
    {
        /// <summary>Stub-only: where the log lines go.</summary>
        public static TextWriter Output { get; set; } = Console.Error;

        public static void Log(object message) => Output.WriteLine(message);
        public static void LogError(object message) => Output.WriteLine("Error: " + message);
    }

    /// <summary>Kept in a JSON file, written through on every Set/Delete, so a second run sees the first run's saves.</summary>
    public static class PlayerPrefs
    {
        static string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json");
        static Dictionary<string, object> data;

        /// <summary>Stub-only: the file; setting it reloads.</summary>
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                data = null;
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                        data[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : (object)p.Value.GetInt32();
                return data;
            }
        }

        static void Write() => File.WriteAllText(path, JsonSerializer.Serialize(Data));

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { Data[key] = value; Write(); }
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Data[key] = value; Write(); }
        public static bool HasKey(string key) => Data.ContainsKey(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Records the scene asked for; no scene is loaded.</summary>
    public static class SceneManager
    {
        internal static string active = "Menu";

        /// <summary>
        /// GetActiveScene gives the new name at once; Unity finishes a LoadScene only on the next
        /// frame, so the old scene would still be active.
        /// </summary>
        public static void LoadScene(string sceneName) => active = sceneName;
        public static Scene GetActiveScene() => new() { name = active };
    }
}
