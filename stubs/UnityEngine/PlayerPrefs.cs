// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine API): a JSON file at $PIRATES_PREFS or ./pirates.prefs, written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Environment.GetEnvironmentVariable("PIRATES_PREFS") is { Length: > 0 } p ? p : "pirates.prefs";
        static Dictionary<string, string> Data => data ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        internal static void Forget() => data = null;

        public static int GetInt(string key, int defaultValue = 0)
            => Data.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        /// <summary>
        /// Each change rewrites the whole file at once; Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, string value) { Data[key] = value; Save(); }
    }
}
