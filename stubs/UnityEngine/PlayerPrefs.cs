// Stand-in for UnityEngine.PlayerPrefs: typed values kept in a JSON file under GAME_DATA_DIR.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath => Path.Combine(Application.DataDir, "PlayerPrefs.json");

        // Each value is stored with its type letter first: i or f.
        private static Dictionary<string, string> Values
        {
            get
            {
                return s_Values ??= File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
            }
        }

        private static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value) => Values[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>
        /// Values set but never saved are lost when the process ends, whereas Unity also writes
        /// them when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }
}
