/*
 * Runs the daily rewarded-ad chest. A cooldown deadline in TargetDate is restored through SetDate
 * or started by SetNewDailyDate, then counted down each frame in Update and shown as the main menu
 * timer text until it passes. A claim goes from ClickDailyReward to a confirmation and then to
 * PreAdAnimation, which waits for a forced time-cheat check before showing a rewarded video whose
 * result reaches OnAdsResult. A successful ad grants DailyRewardAmount gems unless the check
 * reported cheating, restarts the cooldown and plays the gem animation. Chest visuals go through
 * ChestMethod, which finds the chest view lazily from the main menu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardManager : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; ClickDailyReward reads availability through it.
    /// </summary>
    public static DailyRewardManager Instance;

    public int DailyRewardAmount = 250;
    /// <summary>
    /// Cooldown length read by SetNewDailyDate: x is hours, y is minutes and z is seconds.
    /// </summary>
    public Vector3 DailyCooldown;
    public GameObject PrefabLittleGem;
    public GameObject PrefabLoadingUI;

    /// <summary>
    /// Set while a claim is in progress so repeated clicks do nothing. It is cleared on cancel, on
    /// an aborted check and on either ad outcome.
    /// </summary>
    private bool m_dailyLock;
    /// <summary>
    /// Result of the last time-cheat check; true makes AdSuccess withhold the reward.
    /// </summary>
    private bool m_hasCheated;
    /// <summary>
    /// CheckCheat clears this and OnEndCheckCheat sets it once the detector answers; PreAdAnimation
    /// waits on it.
    /// </summary>
    private bool m_cheatCheckDone;
    /// <summary>
    /// True while the reward is locked behind TargetDate; Update counts down only while it is set.
    /// </summary>
    private bool m_cooldown;

    private const string m_zeroPadding = "D2";

    private TimeSpan m_timeLeft;
    private DateTime m_targetDate;

    private TextMeshProUGUI m_mainMenuDisplay;
    private ActorViewUIStandAlone m_chestView;

    public string TimeLeftString
    {
        get
        {
            // Hours include whole days, so 1 day 3 h 5 min 9 s gives "27:05:09". UpdateCountdown
            // calls this only while TargetDate is still ahead, so the parts are non-negative
            // there.
            m_timeLeft = TargetDate - DateTime.Now;
            return (m_timeLeft.Hours + (24 * m_timeLeft.Days)).ToString(m_zeroPadding) + ":"
                + m_timeLeft.Minutes.ToString(m_zeroPadding) + ":" + m_timeLeft.Seconds.ToString(m_zeroPadding);
        }
    }

    public bool IsAvailable
    {
        get
        {
            return !m_cooldown;
        }
    }

    public DateTime TargetDate
    {
        get
        {
            return m_targetDate;
        }

        set
        {
            m_targetDate = value;
        }
    }

    #region Save

    /// <summary>
    /// Set the cooldown for the daily reward.
    /// </summary>
    public void SetDate(int year, int month, int day, int hour, int minute, int second)
    {
        // Years of 1 or less, which include DateTime.MinValue, are ignored and leave the cooldown
        // state as it was.
        if (year <= 1)
            return;

        TargetDate = new DateTime(year, month, day, hour, minute, second);
        m_cooldown = true;
    }

    public DateTime GetDate()
    {
        return TargetDate;
    }

    #endregion Save

    /// <summary>
    /// Re-runs the time check whenever the app resumes, that is when pause is false.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            CheckCheat();
        }
    }

    public void OnEnable()
    {
        // Checks on enable only if no result is stored yet.
        if (!m_cheatCheckDone)
        {
            CheckCheat();
        }
    }

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // On a second instance only this component is destroyed; its GameObject stays.
            Destroy(this);
        }
    }

    public void OnSceneLoad()
    {
        if (!m_cheatCheckDone)
        {
            CheckCheat();
        }

        // Starts the self-rescheduling idle animation and shows the full chest; the empty state is
        // applied afterwards when the reward is on cooldown.
        ChestMethod(ChestIdleAnim);
        ChestMethod(ChestIdle);

        if (IsAvailable)
        {
            SetMainMenuText("DAILY_AVAILABLE");
        }
        else
        {
            ChestMethod(ChestEmpty);
        }
    }

    public void ResetCooldown()
    {
        m_cooldown = false;
    }

    public void SetNewDailyDate()
    {
        // Example: DailyCooldown (23, 59, 30) puts the deadline 23 h 59 min 30 s after now.
        // Fractional components also work because the Add methods take doubles.
        TargetDate = DateTime.Now;

        TargetDate = TargetDate.AddHours(DailyCooldown.x);
        TargetDate = TargetDate.AddMinutes(DailyCooldown.y);
        TargetDate = TargetDate.AddSeconds(DailyCooldown.z);
        m_cooldown = true;
    }

    public void Update()
    {
        if (!m_cooldown)
            return;

        UpdateCountdown();
    }

    private void UpdateCountdown()
    {
        m_timeLeft = TargetDate - DateTime.Now;
        // Once the deadline has passed, the reward becomes available, and clearing m_cooldown
        // stops further countdown updates.
        if (m_timeLeft.Ticks < 0)
        {
            SetMainMenuText("DAILY_AVAILABLE");
            ChestMethod(ChestIdle);
            m_cooldown = false;
        }
        else
        {
            SetMainMenuText(TimeLeftString);
        }
    }

    public void CheckCheat()
    {
        // Without a detector the check is skipped and both flags keep their previous values, which
        // PreAdAnimation then tests.
        if (CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance == null)
        {
            return;
        }

        m_hasCheated = false;
        m_cheatCheckDone = false;

        // The first callback passes its own result on to OnEndCheckCheat; the second always
        // records a cheat.
        CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance.ForceCheck(OnEndCheckCheat, () => OnEndCheckCheat(true));
    }

    #region Method

    public void ClickDailyReward()
    {
        // The lock blocks a second confirmation while a claim is still pending.
        if (Instance.IsAvailable && !m_dailyLock)
        {
            m_dailyLock = true;

            ChestMethod(ChestJump);

            // ShowAd continues the claim; ResetLock only releases the lock.
            MainMenuScene.ShowDailyConfirmation("DAILY_CONFIRMATION", ShowAd, ResetLock);
        }
    }

    private void ResetLock()
    {
        m_dailyLock = false;
    }

    private void ShowAd()
    {
        StartCoroutine(PreAdAnimation());
    }

    private IEnumerator PreAdAnimation()
    {
        // Starts a fresh check so the reward decision uses a current result.
        CheckCheat();

        GameObject loadingUI = Instantiate(PrefabLoadingUI);

        // Gives up when no result exists and no check is running, since the wait loop below would
        // have nothing to wait for. The loading UI is removed and the lock released.
        if (!m_cheatCheckDone && (CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance == null || !CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance.IsCheckingForCheat))
        {
            Destroy(loadingUI);
            ResetLock();
            yield break;
        }

        // Input stays disabled until AdFail or AdSuccess turns it back on.
        UIManager.Instance.SetInteractable(false);

        do
        {
            yield return new WaitForEndOfFrame();
        }
        while (!m_cheatCheckDone);

        Destroy(loadingUI);

        // The callback is registered before the ad is shown so its result reaches OnAdsResult.
        UnityEngine.UI.MyAdsManager.Instance.SetCallback(OnAdsResult);
        UnityEngine.UI.MyAdsManager.Instance.ShowAds(UnityEngine.UI.eMyAdsTypes.eRewardVideo, "videoeverything");
    }

    private void OnEndCheckCheat(bool cheated = false)
    {
        m_cheatCheckDone = true;
        m_hasCheated = cheated;
        UnityEngine.Debug.Log("Has player cheated : " + cheated);
    }

    private void AdFail()
    {
        MainMenuScene.ShowConfirmationPanel("AD_NOAD");
        Debug.Log(
            "The ad was skipped before reaching the end.");
        m_dailyLock = false;
        UIManager.Instance.SetInteractable(true);
    }

    private void AdSuccess()
    {
        Debug.Log(
            "The ad was successfully shown.");

        m_dailyLock = false;
        UIManager.Instance.SetInteractable(true);

        // A detected time cheat uses up the ad but grants nothing and leaves the cooldown
        // untouched.
        if (m_hasCheated)
        {
            MainMenuScene.ShowConfirmationPanel("AD_NOAD");
        }
        else
        {
            SetNewDailyDate();
            PlayerGameplay.Instance.AddGems(DailyRewardAmount, true);

            // The animation starts from the pre-reward total: with 1250 gems after adding 250, it
            // counts up from 1000.
            StartCoroutine(GemsAnimation(PlayerGameplay.Instance.Gems - DailyRewardAmount));
        }
    }

    private IEnumerator GemsAnimation(int gemCount)
    {
        yield return new WaitForEndOfFrame();
        PlayerGameplay.Instance.UpdateGemsVisual(gemCount);

        // Saved before the tweens so the chest can return to its place at the end.
        Vector3 chestPosition = m_chestView.transform.position;

        MainMenuScene.Instance.TextTimerDaily.gameObject.SetActive(false);
        LeanTween.move(m_chestView.gameObject, MainMenuScene.Instance.ChestPlaceHolder.position, 0.5f).setEaseInOutQuad();
        LeanTween.scale(m_chestView.gameObject, Vector3.one * 2f, 0.5f);

        yield return new WaitForSeconds(0.75f);

        ChestMethod(OpenChest);

        yield return new WaitForSeconds(1);

        ChestMethod(ChestEmpty);

        // Ten gems of 25 each add 250 to the displayed count, launched one every 0.1 s. Each gem
        // updates the count when DestroyGem removes it after its 0.3 s flight.
        for (int i = 0; i < 10; i++)
        {
            gemCount += 25;
            Transform parent = MainMenuScene.Instance.TextGem.transform;
            GameObject gem = Instantiate(PrefabLittleGem, parent);
            gem.transform.position = MainMenuScene.Instance.ChestPlaceHolder.position;
            LeanTween.move(gem, parent.position, 0.3f).setEaseInSine();

            StartCoroutine(DestroyGem(gem, gemCount));
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.3f);

        LeanTween.move(m_chestView.gameObject, chestPosition, 0.3f).setEaseInOutQuad();
        LeanTween.scale(m_chestView.gameObject, Vector3.one, 0.3f);
        yield return new WaitForSeconds(0.3f);
        MainMenuScene.Instance.TextTimerDaily.gameObject.SetActive(true);

        PlayerGameplay.Instance.UpdateGemsVisual(-1);
    }

    private IEnumerator DestroyGem(GameObject gemGo, int gemCount)
    {
        yield return new WaitForSeconds(0.3f);
        PlayerGameplay.Instance.UpdateGemsVisual(gemCount);
        Destroy(gemGo);
    }

    /// <summary>
    /// Looks up the chest view once and caches it. The action runs only when a view exists, so
    /// OpenChest, ChestIdle, ChestJump and ChestEmpty can assume it is set.
    /// </summary>
    public void ChestMethod(System.Action method)
    {
        if (MainMenuScene.Instance == null)
        {
            return;
        }

        if (m_chestView == null)
        {
            m_chestView = MainMenuScene.Instance.ButtonDaily.image.GetComponent<ActorViewUIStandAlone>();
        }

        if (m_chestView != null)
        {
            method.Invoke();
        }
    }

    protected void OpenChest()
    {
        m_chestView.SetState("IdleOpenFull");
        m_chestView.PlayAction("Open", false);
    }

    protected void ChestIdleAnim()
    {
        // Invoke calls this by name and bypasses ChestMethod, so the view is checked here.
        if (m_chestView == null)
        {
            return;
        }

        // Reschedules itself every 2.5 to 4 seconds before any early return, so the loop stays
        // alive while the tutorial step or a running check holds back the animation.
        Invoke("ChestIdleAnim", UnityEngine.Random.Range(2.5f, 4f));

        if (PlayerGameplay.Instance.TutorialStep < 2)
        {
            return;
        }

        if (CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance != null &&
            CodeStage.AntiCheat.Detectors.TimeCheatingDetector.Instance.IsCheckingForCheat)
        {
            return;
        }

        if (IsAvailable)
        {
            m_chestView.SetState("IdleFull");

            // Shine and Jump have equal odds because the integer Range excludes its upper bound.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                m_chestView.PlayAction("Shine", false);
            }
            else
            {
                m_chestView.PlayAction("Jump", false);
            }
        }
        else
        {
            m_chestView.SetState("IdleEmpty");
        }
    }

    protected void ChestIdle()
    {
        m_chestView.SetState("IdleFull");
    }

    protected void ChestJump()
    {
        m_chestView.PlayAction("Jump", false);
    }

    protected void ChestEmpty()
    {
        m_chestView.SetState("IdleEmpty");
    }

    protected void SetMainMenuText(string text)
    {
        if (MainMenuScene.Instance == null)
        {
            return;
        }

        // Caches the main menu timer text on first use; nothing happens when no main menu scene
        // exists.
        if (m_mainMenuDisplay == null)
        {
            m_mainMenuDisplay = MainMenuScene.Instance.TextTimerDaily;
        }

        TranslationBase.SetText(m_mainMenuDisplay, text);
    }

    #endregion Method

    private void OnAdsResult(UnityEngine.UI.eMyAdsTypes adsTypes, bool ret)
    {
        // Only a finished reward video counts; any other type or a false result goes to AdFail.
        if (adsTypes == UnityEngine.UI.eMyAdsTypes.eRewardVideo && ret)
        {
            AdSuccess();
        }
        else
        {
            AdFail();
        }
    }
}
