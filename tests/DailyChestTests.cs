/*
 * Tests of the daily chest on the main menu. A claimed chest pays gems and starts a cooldown that
 * outlives a restart, and a shifted clock or a failed ad yields only a no-ad message. With no
 * clock detector the chest backs out, and a past saved date makes the chest available at load. The
 * tests set static switches on the detector and the ads manager, which Dispose puts back.
 */
using System;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyChestTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the class instance after each test, so any offset or ad failure a test set is
    /// cleared before the next one.
    /// </summary>
    public void Dispose()
    {
        TimeCheatingDetector.ReferenceOffset = TimeSpan.Zero;
        MyAdsManager.FailAds = false;
    }

    private static CanvasConfirmation ClickChest()
    {
        MainMenuScene.Instance.ButtonDaily.Click();
        // Assert.Single also fails when a second confirmation is already open, and returns the one
        // dialog so its buttons can be clicked.
        return Assert.Single(UnityEngine.Object.FindObjectsOfType<CanvasConfirmation>());
    }

    private static void Restart()
    {
        // Stands for a relaunch: the engine host is reset, the game booted again, and one frame
        // stepped before anything is read.
        EngineHost.Reset();
        GameStart.Boot();
        EngineHost.Step();
    }

    [Fact]
    public void AvailableChestGivesGemsStartsTheCooldownAndKeepsItOverARestart()
    {
        TestGame.Boot();
        EngineHost.Run(0.5f);
        MainMenuScene menu = MainMenuScene.Instance;
        Assert.Equal("Open!", menu.TextTimerDaily.text);
        int gems = PlayerGameplay.Instance.Gems;

        ClickChest().YesButton.Click();
        EngineHost.Run(5f);

        Assert.Equal(gems + 250, PlayerGameplay.Instance.Gems);
        Assert.Equal((gems + 250).ToString(), menu.TextGem.text);
        // A 24-hour cooldown less about five seconds of Run gives 23:59:55, so any 23:59:5x
        // passes.
        Assert.StartsWith("23:59:5", menu.TextTimerDaily.text);
        Assert.Equal("IdleEmpty", menu.ButtonDaily.GetComponent<ActorViewUIStandAlone>().CurrentState);
        menu.ButtonDaily.Click();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<CanvasConfirmation>());

        DateTime target = DailyRewardManager.Instance.GetDate();
        Restart();
        Assert.Equal(gems + 250, PlayerGameplay.Instance.Gems);
        Assert.False(DailyRewardManager.Instance.IsAvailable);
        // The saved date keeps whole seconds only, so the expected value drops the sub-second
        // ticks: 10:00:00.750 becomes 10:00:00.
        Assert.Equal(target.AddTicks(-(target.Ticks % TimeSpan.TicksPerSecond)), DailyRewardManager.Instance.GetDate());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ChangedClockOrFailedAdGivesOnlyTheNoAdMessage(bool changedClock)
    {
        TestGame.Boot();
        // A three-hour offset stands for a changed device clock; otherwise the ad itself fails,
        // and both paths must end the same way.
        TimeCheatingDetector.ReferenceOffset = changedClock ? TimeSpan.FromHours(3) : TimeSpan.Zero;
        MyAdsManager.FailAds = !changedClock;

        ClickChest().YesButton.Click();
        EngineHost.Run(2f);

        Assert.Equal(0, PlayerGameplay.Instance.Gems);
        Assert.True(DailyRewardManager.Instance.IsAvailable);
        CanvasConfirmation message = Assert.Single(UnityEngine.Object.FindObjectsOfType<CanvasConfirmation>());
        Assert.Equal(TranslationBase.Translate("AD_NOAD"), message.TextDescription.text);
        message.YesButton.Click();
        EngineHost.Step();
        // Opening the chest again must give exactly one dialog, which shows the chest was left
        // usable.
        ClickChest();
    }

    [Fact]
    public void WithNoClockDetectorTheConfirmedChestBacksOutAndStaysUsable()
    {
        TestGame.Fresh();
        GameStart.Boot();
        // Removes the clock detector at once, so the chest flow runs with no detector instance.
        UnityEngine.Object.DestroyImmediate(TimeCheatingDetector.Instance);
        EngineHost.Step();

        ClickChest().YesButton.Click();
        EngineHost.Run(1f);

        Assert.Null(GameObject.Find("LoadingUI(Clone)"));
        Assert.Equal(0, PlayerGameplay.Instance.Gems);
        ClickChest();
    }

    [Fact]
    public void SavedDateBeforeNowMakesTheChestAvailableAtLoad()
    {
        TestGame.Boot();
        DateTime past = DateTime.Now.AddDays(-1);
        DailyRewardManager.Instance.SetDate(past.Year, past.Month, past.Day, past.Hour, past.Minute, past.Second);
        SaveManager.Instance.SaveGlobal();

        Restart();

        Assert.True(DailyRewardManager.Instance.IsAvailable);
        Assert.Equal("Open!", MainMenuScene.Instance.TextTimerDaily.text);
    }
}
