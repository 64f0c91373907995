// Stand-in for Unity Ads: ready once initialized unless the ad stand-in is set to fail.
using UnityEngine.UI;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished = 0, Failed }

    public static class Advertisement
    {
        private static bool s_initialized;

        public static void Initialize(string gameId) => s_initialized = true;

        public static bool IsReady(string placementId) => s_initialized && !MyAdsManager.FailAds;
    }
}
