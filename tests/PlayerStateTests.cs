/*
 * Checks that saved state survives a restart, that non-save bytes are rejected, and the
 * translation fallback. The constructor points the game data directory at a temp folder through an
 * environment variable, deletes what a previous run left there, and resets the host. StartManagers
 * adds the persistent managers to one object and steps once so their Start restores the save.
 * Calling Reset and then StartManagers again acts as a restart.
 */
using System;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using Xunit;

public class PlayerStateTests
{
    public PlayerStateTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-state");
        // Deleting the folder makes each test start with no save on disk.
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        EngineHost.Reset();
    }

    // The persistent managers as the first scene holds them; their Start puts the save back.
    private static void StartManagers()
    {
        GameObject go = new GameObject("Managers");
        go.AddComponent<PlayerGameplay>();
        go.AddComponent<SaveManager>();
        go.AddComponent<DailyRewardManager>();
        go.AddComponent<LeaderInformations>();
        EngineHost.Step();
    }

    [Fact]
    public void SaveGlobalThenStartRestoresTheLastingState()
    {
        StartManagers();
        PlayerGameplay player = PlayerGameplay.Instance;
        player.AddGems(340);
        player.CompositionsUnlocked.Add(2);
        player.PersistentLeader.Add(LeaderInformations.Instance.GetNewLeaderInstance(LeaderRarity.Rarity2));
        DailyRewardManager.Instance.SetDate(2031, 5, 6, 7, 8, 9);
        // The gems, composition, leader and date set above must already be in memory when this
        // call saves them.
        player.SetNoAds(); // saves

        EngineHost.Reset();
        StartManagers();

        player = PlayerGameplay.Instance;
        Assert.Equal(340, player.Gems);
        Assert.True(player.NoAds);
        Assert.Equal(new[] { 2 }, player.CompositionsUnlocked);
        LeaderInstance leader = Assert.Single(player.PersistentLeader);
        Assert.Equal(LeaderRarity.Rarity2, LeaderInformations.Instance.GetRarity(leader));
        // A new leader restored from the save comes back at level 1.
        Assert.Equal(1, leader.Level);
        Assert.Equal(new DateTime(2031, 5, 6, 7, 8, 9), DailyRewardManager.Instance.GetDate());
        // LoadGlobal reads the stored save, confirming the gems reached it and not just memory.
        Assert.Equal(340, SaveManager.Instance.LoadGlobal().Gems);
    }

    [Fact]
    public void LoadMemorySaveThrowsOnBytesThatAreNotASave()
    {
        StartManagers();
        Assert.ThrowsAny<Exception>(() => SaveManager.Instance.LoadMemorySave(Encoding.UTF8.GetBytes("this is not a save")));
    }

    [Fact]
    public void MissingTranslationKeyGivesTheDefault()
    {
        TextMeshProUGUI text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        // A missing key writes the default text, while a known key formats its argument into the
        // translated text.
        TranslationBase.SetText(text, "NO_SUCH_KEY", "Fallback");
        Assert.Equal("Fallback", text.text);
        TranslationBase.SetText(text, "GEM_BUTTON_AMOUNT", string.Empty, 50);
        Assert.Equal("50 gems", text.text);
    }
}
