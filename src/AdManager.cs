/*
 * Shows rewarded ads as a scene singleton: Awake keeps the first instance and destroys later
 * copies, and Start initializes the Unity Ads SDK once. ShowRewardedVideo stores a success and a
 * failure callback in shared fields, registers OnAdsResult with MyAdsManager and asks it to show a
 * video. The result handler then runs one of the stored callbacks and reports completion or a skip
 * to AnalyticsTool under the stored reason. Players with the no-ads flag get the reward at once,
 * without any ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake, and other scripts reach the manager through it.
    /// </summary>
    public static AdManager Instance;

    private const string AndroidAppKey = "YOUR_ANDROID_GAME_ID";
    private const string IOsAppKey = "YOUR_IOS_GAME_ID";

    public string placementId = "rewardedVideo";

    private string _appKey;
    /// <summary>
    /// Guards Initialize so that Advertisement.Initialize runs at most once per instance.
    /// </summary>
    private bool _init;

    /// <summary>
    /// These hold the caller's callbacks between the show request and its result handler. A second
    /// request made before the first result arrives overwrites them.
    /// </summary>
    private System.Action _onVideoViewEvent;
    private System.Action _onAdFailedOrSkipEvent;

    /// <summary>
    /// Label sent with every analytics event for the current ad request.
    /// </summary>
    private string m_videoReason;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Destroys the whole duplicate GameObject, not just this component, so its other
            // components go with it.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        Debug.Log("###-AdManager-Initialize");
        if (_init)
        {
            return;
        }

        _init = true;
        _appKey = AndroidAppKey;
        Advertisement.Initialize(_appKey);
    }

    public bool IsAdAvailable()
    {
        Debug.Log("###-AdManager-IsAdAvailable");
        // True when the player owns no-ads even if no ad is loaded, because ShowRewardedVideo then
        // grants the reward without showing one.
        return PlayerGameplay.Instance.NoAds || Advertisement.IsReady(placementId);
    }

    public void ShowRewardedVideo(System.Action onAdSuccessFullyComplete, System.Action onAdFailOrSkipped, string videoReason, string placementName = null)
    {
        Debug.Log("###-AdManager-ShowRewardedVideo");

        m_videoReason = videoReason;

        // No-ads players get a confirmation canvas and the success callback right away. The
        // failure callback is never stored or called on this path. Analytics gets the reason with
        // a _NO_AD suffix, so "revive" becomes "revive_NO_AD".
        if (PlayerGameplay.Instance.NoAds)
        {
            Debug.Log("###-AdManager-ShowRewardedVideo--NoAds");
            ResourcesManager.Instance.Instantiate<CanvasConfirmation>(ResourcesCollection.UI, ResourcesUI.CanvasNoAd);
            onAdSuccessFullyComplete.Invoke();
            AnalyticsTool.AdComplete(m_videoReason + "_NO_AD");
            return;
        }

        // The callbacks are stored before ShowAds, so the fields are already set if the result
        // arrives during that call.
        _onVideoViewEvent = onAdSuccessFullyComplete;
        _onAdFailedOrSkipEvent = onAdFailOrSkipped;

        ShowOptions o = new ShowOptions();

        Debug.Log("###-AdManager-ShowRewardedVideo--01");

        // The handler is registered again on every request, and it reads _onVideoViewEvent and
        // m_videoReason when the result comes.
        MyAdsManager.Instance.SetCallback(OnAdsResult); 
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.videoeverything, "videoeverything");
        o.resultCallback = RewardedVideoAdClosedEvent;
        AnalyticsTool.AdStart(videoReason);

        Debug.Log("###-AdManager-ShowRewardedVideo--02");
    }

    public void ShowInterstitial(System.Action onAdSuccessFullyComplete, System.Action onAdFailOrSkipped)
    {
        Debug.Log("###-AdManager-ShowInterstitial");
        _onVideoViewEvent = onAdSuccessFullyComplete;
        _onAdFailedOrSkipEvent = onAdFailOrSkipped;
    }

    private void RewardedVideoAdClosedEvent(ShowResult result)
    {
        Debug.Log("###-AdManager-RewardedVideoAdClosedEvent");

        // Only ShowResult.Finished counts as success, and Skipped and Failed both take the failure
        // path.
        if (result == ShowResult.Finished)
        {
            if (_onVideoViewEvent != null)
            {
                _onVideoViewEvent.Invoke();
            }

            AnalyticsTool.AdComplete(m_videoReason);
        }
        else
        {
            if (_onAdFailedOrSkipEvent != null)
            {
                _onAdFailedOrSkipEvent.Invoke();
            }

            AnalyticsTool.AdSkip(m_videoReason);
        }
    }

    private void OnAdsResult( eMyAdsTypes adsTypes, bool ret )
    {
        Debug.Log(">>>>: " + adsTypes + ", " + ret );

        // Success needs both the videoeverything type and ret true. Any other type, or false, runs
        // the failure callback and logs a skip.
        if ( adsTypes == eMyAdsTypes.videoeverything && ret == true )
        {
            Debug.Log("###-AdManager-ShowRewardedVideo--finish");

            if (_onVideoViewEvent != null)
            {
                _onVideoViewEvent.Invoke();
            }

            AnalyticsTool.AdComplete(m_videoReason);
        }
        else
        {
            if (_onAdFailedOrSkipEvent != null)
            {
                _onAdFailedOrSkipEvent.Invoke();
            }

            AnalyticsTool.AdSkip(m_videoReason);
        }

    }
}
