// Stand-in for Unity Ads: shows no ad; the result comes on a later frame.
using UnityEngine.UI;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished = 0, Failed }

    public static class Advertisement
    {
        private static bool s_initialized;

        public static void Initialize(string gameId) => s_initialized = true;

        public static bool IsReady(string placementId) => s_initialized && !MyAdsManager.FailAds;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = MyAdsManager.FailAds ? ShowResult.Failed : ShowResult.Finished;
            ServiceLoop.Later(() => showOptions.resultCallback?.Invoke(result));
        }
    }
}
