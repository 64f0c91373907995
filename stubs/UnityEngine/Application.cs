// Stand-in for UnityEngine.Application: an Android player whose data lives under GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Always Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(DataDir, "persistent")).FullName;

        internal static string DataDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return Directory.CreateDirectory(string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "game-data") : dir).FullName;
            }
        }
    }
}
