// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        // The file's shape: each key lives in exactly one of the three tables.
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        static void Remove(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Remove(key); Data.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.Strings[key] = value; Save(); }

        // A missing key, or one kept with another type, reads as 0 / 0 / "" as in Unity.
        public static int GetInt(string key) { int v; return Data.Ints.TryGetValue(key, out v) ? v : 0; }
        public static float GetFloat(string key) { float v; return Data.Floats.TryGetValue(key, out v) ? v : 0f; }
        public static string GetString(string key) { string v; return Data.Strings.TryGetValue(key, out v) ? v : ""; }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        /// <summary>Stand-in only: drops the values in memory, so the next call reads the file anew.</summary>
        public static void Reload()
        {
            store = null;
        }
    }
}
