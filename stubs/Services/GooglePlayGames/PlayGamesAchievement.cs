// Stand-in for Google Play Games' achievement: an id and its progress.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    internal class PlayGamesAchievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed => percentCompleted >= 100;
    }
}
