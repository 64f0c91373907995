/*
 * Keeps the player's saved state in two files under the persistent data path: global.sav holds
 * lasting progress and run.sav holds the current run. Start loads the global save into
 * PlayerGameplay, reads the run save if the file exists, and asks SocialManager to restore from
 * the cloud. SaveGlobal reads PlayerGameplay back into a GlobalSave, writes its bytes to disk, and
 * sends the same bytes to the cloud. MergeCloudSave takes cloud bytes, checks them, applies them
 * and overwrites the local file. ApplyGlobal is the single path from a GlobalSave into
 * PlayerGameplay. It replaces the leader and composition lists rather than merging them, and it
 * passes the daily date to DailyRewardManager. PlayerGameplay.Instance must be set before Start or
 * any save call.
 */
using System;
using System.Collections;
using System.IO;
using com.pelnerix.dts;
using Google.Protobuf;
using UnityEngine;

/// <summary>
/// Writes the player's lasting state (GlobalSave) and the current run (RunSave) as protobuf bytes
/// under Application.persistentDataPath, and hands the global save to the cloud when signed in.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance;

    public RunSave CurrentRunSave;

    private string GlobalPath { get { return Path.Combine(Application.persistentDataPath, "global.sav"); } }
    private string RunPath { get { return Path.Combine(Application.persistentDataPath, "run.sav"); } }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Runs in Start, after every manager's Awake, so PlayerGameplay.Instance and
        // DailyRewardManager.Instance are set. The global save is applied before any run save is
        // read.
        ApplyGlobal(LoadGlobal());
        if (File.Exists(RunPath))
            CurrentRunSave = RunSave.Parser.ParseFrom(File.ReadAllBytes(RunPath));
        if (SocialManager.Instance != null)
            StartCoroutine(RestoreFromCloud());
    }

    private IEnumerator RestoreFromCloud()
    {
        // Waits for SocialManager's pending cloud save before restoring, so a restore does not
        // race a save.
        yield return SocialManager.Instance.CloudSaveFinished();
        SocialManager.Instance.RestoreDataFromCloud();
    }

    public void SaveGlobal()
    {
        PlayerGameplay player = PlayerGameplay.Instance;
        // SaveDate uses the "o" round-trip format. Without a DailyRewardManager, DailyDate is
        // written as 0 ticks, the smallest DateTime.
        GlobalSave save = new GlobalSave
        {
            Crowns = player.Crowns,
            SaveDate = DateTime.Now.ToString("o"),
            Gems = player.Gems,
            TutorialStep = player.TutorialStep,
            NoAds = player.NoAds,
            StarterpackBought = player.StarterpackBought,
            MercenaryPackBought = player.MercenaryPackBought,
            DailyDate = DailyRewardManager.Instance != null ? DailyRewardManager.Instance.GetDate().Ticks : 0
        };
        // Copies the unlocked IDs into the repeated field; the player's list is left unchanged.
        save.CompositionsUnlocked.Add(player.CompositionsUnlocked);
        foreach (LeaderInstance l in player.PersistentLeader)
            save.Leaders.Add(new LeaderSave { LeaderType = l.LeaderType, HeroClass = (int)l.HeroClass, LeaderCapacity = l.LeaderCapacity,
                Name = l.Name, Level = l.Level, XP = l.XP, Attack = l.Attack, LifeMax = l.LifeMax });

        // The same serialized bytes go to disk and to the cloud.
        byte[] bytes = save.ToByteArray();
        File.WriteAllBytes(GlobalPath, bytes);
        if (SocialManager.Instance != null)
            SocialManager.Instance.SaveDataToCloud(bytes);
    }

    public GlobalSave LoadGlobal()
    {
        // With no file, an empty GlobalSave is returned and every field keeps its default.
        return File.Exists(GlobalPath) ? LoadMemorySave(File.ReadAllBytes(GlobalPath)) : new GlobalSave();
    }

    /// <summary>
    /// Throws on bytes that are not a GlobalSave: protobuf alone skips fields it doesn't know, so
    /// bytes that hold any are refused too.
    /// </summary>
    public GlobalSave LoadMemorySave(byte[] data)
    {
        GlobalSave save = GlobalSave.Parser.WithDiscardUnknownFields(true).ParseFrom(data);
        // For example, 40 bytes that include a 6-byte unknown field reserialize to 34 bytes, so
        // they are refused.
        if (save.CalculateSize() != data.Length)
            throw new FormatException("Not a GlobalSave");
        return save;
    }

    public void MergeCloudSave(byte[] data)
    {
        // Parsing comes first, so bytes that are not a GlobalSave throw before anything is applied
        // or written.
        ApplyGlobal(LoadMemorySave(data));
        File.WriteAllBytes(GlobalPath, data);
        PlayerGameplay.Instance.UpdateGemsVisual(-1);
    }

    public void SaveRun()
    {
        // With no current run, nothing is written and any old run.sav stays.
        if (CurrentRunSave != null)
            File.WriteAllBytes(RunPath, CurrentRunSave.ToByteArray());
    }

    public void DeleteRun()
    {
        // File.Delete does not throw when the file is already gone.
        File.Delete(RunPath);
        CurrentRunSave = null;
    }

    private void ApplyGlobal(GlobalSave save)
    {
        PlayerGameplay player = PlayerGameplay.Instance;
        player.Crowns = save.Crowns;
        player.Gems = save.Gems;
        player.TutorialStep = save.TutorialStep;
        player.NoAds = save.NoAds;
        player.StarterpackBought = save.StarterpackBought;
        player.MercenaryPackBought = save.MercenaryPackBought;
        // Both lists are cleared and refilled, so the save replaces the player's state instead of
        // merging into it.
        player.CompositionsUnlocked.Clear();
        player.CompositionsUnlocked.AddRange(save.CompositionsUnlocked);
        player.PersistentLeader.Clear();
        foreach (LeaderSave l in save.Leaders)
            player.PersistentLeader.Add(new LeaderInstance { LeaderType = l.LeaderType, HeroClass = (HeroClass)l.HeroClass,
                LeaderCapacity = l.LeaderCapacity, Name = l.Name, Level = l.Level, XP = l.XP, Attack = l.Attack, LifeMax = l.LifeMax });
        player.LeadersUnlocked.Clear();
        // LeadersUnlocked gets the same instances as PersistentLeader, not copies.
        player.LeadersUnlocked.AddRange(player.PersistentLeader);
        if (DailyRewardManager.Instance != null)
        {
            DateTime date = new DateTime(save.DailyDate);
            // The date is split into fields down to seconds, so any fraction of a second in the
            // saved ticks is dropped.
            DailyRewardManager.Instance.SetDate(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }
    }
}
