// Plain stand-in for the Unity engine's PlayerPrefs, written for this project: a JSON file whose path is the
// environment variable GAME_PLAYERPREFS (default playerprefs.json in the current directory). It is loaded on first
// use and written on Save and on every Set, so a killed run keeps what it saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedPath;

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return Load().ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store s = Load();
            s.floats.Remove(key);
            s.strings.Remove(key);
            s.ints[key] = value;
            Save();
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            return Load().floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Store s = Load();
            s.ints.Remove(key);
            s.strings.Remove(key);
            s.floats[key] = value;
            Save();
        }

        /// <summary>
        /// Unlike Unity, which also has GetString(key) returning an empty string for a missing key,
        /// this stub has only the overload that takes a default value.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            return Load().strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Store s = Load();
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings[key] = value ?? "";
            Save();
        }

        public static void DeleteAll()
        {
            Store s = Load();
            s.ints.Clear();
            s.floats.Clear();
            s.strings.Clear();
            Save();
        }

        public static void Save()
        {
            Store s = Load();
            string directory = Path.GetDirectoryName(loadedPath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            string temp = loadedPath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, loadedPath, true);
        }

        /// <summary>The store of the file the environment names now (re-read when that path changes).</summary>
        static Store Load()
        {
            string path = Environment.GetEnvironmentVariable("GAME_PLAYERPREFS");
            if (string.IsNullOrEmpty(path)) path = "playerprefs.json";
            path = Path.GetFullPath(path);
            if (store != null && path == loadedPath) return store;
            loadedPath = path;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
            return store;
        }
    }
}
