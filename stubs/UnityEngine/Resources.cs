// Stand-in for Unity's Resources and PlayerPrefs (UnityEngine): prefabs are registered by the start,
// art and sounds are blank placeholders, and PlayerPrefs are kept in a file beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            prefabs[path] = new GameObject(path, builder);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                prefabs.TryGetValue(path, out GameObject prefab);
                return prefab as T;
            }
            // Any path gives a new blank object here, while Unity returns null for a path with no
            // asset.
            T placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = path;
            return placeholder;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t', 3);
                            values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)parts[2];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}
