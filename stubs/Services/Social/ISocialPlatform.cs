// Stand-in for UnityEngine.SocialPlatforms: the social platform, its local user and achievements.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Has fewer members than Unity's, which also loads users, scores and leaderboards.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
        bool underage { get; }
        void Authenticate(Action<bool, string> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }
}
