// Stand-in for the ad plugin's MyAdsManager: shows no ad and answers on a later frame.
using System;

namespace UnityEngine.UI
{
    public enum eMyAdsTypes { videoeverything = 0, Reward = 1, VideoReward = 2, eRewardVideo = 3 }

    public class MyAdsManager
    {
        public static MyAdsManager Instance = new MyAdsManager();

        // Makes every ad, here and in Advertisement, answer "not watched".
        public static bool FailAds;

        private Action<eMyAdsTypes, bool> m_callback;

        public void SetCallback(Action<eMyAdsTypes, bool> callback) => m_callback = callback;

        public void ShowAds(eMyAdsTypes type, string placement)
        {
            bool watched = !FailAds;
            ServiceLoop.Later(() => m_callback?.Invoke(type, watched));
        }
    }
}
