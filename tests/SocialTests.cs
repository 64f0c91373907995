/*
 * Checks cloud saves and sign-in through PlayGamesPlatform's test switches. Dispose resets those
 * switches and turns cloud save back on, since these statics outlive each test. NewInstall points
 * the data directory at a new empty temp folder, resets the host and boots from GameStart, so only
 * the cloud copy can restore state. Save builds a GlobalSave with crowns, gems and a date some
 * days back, or unreadable bytes when crowns is negative.
 */
using System;
using System.IO;
using System.Text;
using com.pelnerix.dts;
using Google.Protobuf;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SocialTests : IDisposable
{

    public void Dispose()
    {
        PlayGamesPlatform.SignInFails = false;
        PlayGamesPlatform.SignInNeverAnswers = false;
        SocialManager.s_useCloudSave = true;
    }

    // The same account on a new device: empty local data, the cloud kept.
    private static void NewInstall()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        EngineHost.Reset();
        GameStart.Boot();
        // Half a second covers sign-in and loading.
        EngineHost.Run(0.5f);
    }

    private static byte[] Save(int crowns, int daysAgo, int gems)
    {
        return crowns < 0 ? Encoding.UTF8.GetBytes("this is not a save")
            : new GlobalSave { Crowns = crowns, Gems = gems, SaveDate = DateTime.Now.AddDays(-daysAgo).ToString("o") }.ToByteArray();
    }

    [Fact]
    public void SignedInSaveGoesToTheCloudAndComesBackOnANewInstall()
    {
        TestGame.Boot();
        EngineHost.Run(0.5f);
        Assert.True(SocialManager.Instance.IsAuthenticated);
        SocialManager.Instance.ReportAchievement("ach", 50);
        PlayerGameplay.Instance.Crowns = 7;
        PlayerGameplay.Instance.AddGems(30, true);
        // Half a second lets the save reach the cloud.
        EngineHost.Run(0.5f);

        NewInstall();

        Assert.Equal(7, PlayerGameplay.Instance.Crowns);
        Assert.Equal("30", MainMenuScene.Instance.TextGem.text);
        Assert.Equal(50, SocialManager.Instance.GetAchievementProgress("ach"));
    }

    [Theory]
    [InlineData(3, 0, 5, 1, 2)]
    [InlineData(5, 1, 3, 0, 1)]
    [InlineData(4, 0, 4, 1, 1)]
    [InlineData(4, 1, 4, 0, 2)]
    [InlineData(-1, 0, 1, 0, 2)]
    [InlineData(1, 0, -1, 0, 1)]
    [InlineData(-1, 0, -1, 0, 9)]
    public void CloudConflictKeepsTheReadableThenMoreCrownsThenLaterCopyElseTheLocalSave(int crowns1, int days1, int crowns2, int days2, int gems)
    {
        TestGame.Fresh();
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "global.sav"), Save(0, 0, 9));
        PlayGamesPlatform.AddConflictingSaveForTest(Save(crowns1, days1, 1));
        PlayGamesPlatform.AddConflictingSaveForTest(Save(crowns2, days2, 2));
        GameStart.Boot();
        EngineHost.Run(0.5f);
        Assert.Equal(gems, PlayerGameplay.Instance.Gems);

        NewInstall();
        // The chosen copy also becomes the cloud copy that a new install reads.
        Assert.Equal(gems, PlayerGameplay.Instance.Gems);
    }

    [Fact]
    public void NothingIsSentOrReadWhenSignInFails()
    {
        TestGame.Fresh();
        PlayGamesPlatform.AddConflictingSaveForTest(Save(6, 0, 60));
        // With sign-in failing, the cloud copy of 60 gems is not read, and the later 5 gems do not
        // replace it.
        PlayGamesPlatform.SignInFails = true;
        GameStart.Boot();
        EngineHost.Run(0.5f);
        Assert.Equal(0, PlayerGameplay.Instance.Gems);
        PlayerGameplay.Instance.AddGems(5, true);
        EngineHost.Run(0.5f);

        PlayGamesPlatform.SignInFails = false;
        NewInstall();
        Assert.Equal(60, PlayerGameplay.Instance.Gems);
    }

    [Fact]
    public void CloudSaveIsTurnedOffAfterEightSecondsWithoutASignInAnswer()
    {
        PlayGamesPlatform.SignInNeverAnswers = true;
        TestGame.Boot();
        // Cloud save is still on at 7.5 s and off by 8.5 s.
        EngineHost.Run(7.5f);
        Assert.True(SocialManager.s_useCloudSave);
        EngineHost.Run(1f);
        Assert.False(SocialManager.s_useCloudSave);
    }
}
