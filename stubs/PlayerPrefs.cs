// Stand-in for Unity's PlayerPrefs (engine stand-in; kept in memory only, see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // Unity answers the default when the key is missing or holds another type.
        private static T Get<T>(string key, T defaultValue) =>
            values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
    }
}
