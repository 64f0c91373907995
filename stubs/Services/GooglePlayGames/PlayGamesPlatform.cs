// Stand-in for Google Play Games' platform: a local player who signs in; achievements and saved games held in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Settings for tests: sign-in answers "failed", or never answers.
        public static bool SignInFails;
        public static bool SignInNeverAnswers;

        private static PlayGamesPlatform s_instance;
        private static PlayGamesClientConfiguration s_configuration;

        private readonly PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
        private readonly SavedGameClient m_savedGame = new SavedGameClient();
        private readonly Dictionary<string, PlayGamesAchievement> m_achievements = new Dictionary<string, PlayGamesAchievement>();

        public static PlayGamesPlatform Instance => s_instance ?? (s_instance = new PlayGamesPlatform());

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => s_configuration = configuration;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Test only: the cloud holds this data as a second version of the save slot the game opens next (or as the save when there is none yet).
        public static void AddConflictingSaveForTest(byte[] data) => SavedGameClient.AddPending(data);

        // Test only: a fresh account (signed out, no achievements, an empty cloud).
        public static void ResetForTest()
        {
            s_instance = null;
            SavedGameClient.Clear();
        }

        public ILocalUser localUser => m_localUser;

        public ISavedGameClient SavedGame => s_configuration.m_enableSavedGames ? m_savedGame : null;

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] achievements = new List<IAchievement>(m_achievements.Values).ToArray();
            ServiceLoop.Later(() => callback(achievements));
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool success = m_localUser.authenticated;
            PlayGamesAchievement old;
            if (success && (!m_achievements.TryGetValue(achievementID, out old) || old.percentCompleted < progress))
                m_achievements[achievementID] = new PlayGamesAchievement { id = achievementID, percentCompleted = progress };
            ServiceLoop.Later(() => callback(success));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = m_localUser.authenticated;
            ServiceLoop.Later(() => callback(success));
        }

        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void ShowLeaderboardUI(string leaderboardId) { }
    }
}
