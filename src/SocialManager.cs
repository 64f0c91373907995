/*
 * Wraps Google Play Games in a singleton that survives scene loads: it configures saved games,
 * signs in on start unless a player pref turns that off, caches achievements after sign-in, and
 * forwards scores, achievement progress and leaderboard requests while signed in. Cloud saves live
 * in one named snapshot, and both writing and reading open it with manual conflict resolution.
 * When two versions clash, the blob with more crowns wins, then the later save date. Restored
 * bytes go to SaveManager.MergeCloudSave, while RestoreDataFinished and the static s_useCloudSave
 * let callers and CloudSaveFinished track whether a restore is pending or turned off.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using System.Collections.Generic;
using System.Text;
using com.pelnerix.dts;
using Google.Protobuf;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// Seconds CloudSaveFinished waits for authentication before it turns cloud save off.
    /// </summary>
    public const float m_requestSaveTimeOut = 8;
    /// <summary>
    /// Static, so it holds across scenes and instances; RestoreDataFromCloud does nothing while it
    /// is false, CancelLoadSave and a CloudSaveFinished timeout clear it, and CloudSaveFinished
    /// sets it again.
    /// </summary>
    public static bool s_useCloudSave = true;

    /// <summary>
    /// Player pref key read in Start: a stored 0, or no stored value, lets automatic sign-in run,
    /// and any other value skips it.
    /// </summary>
    public const string AUTO_SOCIAL_LOGIN_DISABLED = "SocialEnable";

    public static SocialManager Instance;

    /// <summary>
    ///     The time the save request started.
    /// </summary>
    [HideInInspector]
    public float m_timeStartRequestSave;
    /// <summary>
    /// Cleared when a restore starts and set once the snapshot read callback runs, whatever its
    /// status; CloudSaveFinished also writes it.
    /// </summary>
    public bool RestoreDataFinished;

    /// <summary>
    /// Set by OnAuthentication on success or failure, and polled by CloudSaveFinished.
    /// </summary>
    private bool m_authenticationFinished;
    #region Properties

    public bool IsAuthenticated { get { return Social.localUser.authenticated; } }

    #endregion

    #region MonoBehaviour Methods

    private void Awake()
    {
        // A second instance destroys its own object at once, so only the first one is kept across
        // scenes.
        if(Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);
        // enables saving game progress.
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        // The configuration with saved games enabled is installed before Activate so that the
        // SavedGame client used below is available.
        PlayGamesPlatform.InitializeInstance(config);

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    private void Start()
    {
        Debug.Log(Social.Active);
        bool enabled = PlayerPrefs.GetInt(AUTO_SOCIAL_LOGIN_DISABLED, 0) == 0;
        if (enabled)
            Authenticate();
    }

    #endregion

    public void Authenticate()
    {
        Debug.Log("TRY AUTENT: " + Social.localUser.userName + " : " + Social.localUser.id);
        Social.localUser.Authenticate(OnAuthentication);
    }

    private void OnAuthentication(bool success, string error)
    {
        var builder = new StringBuilder();
        builder.Append("Username: " + Social.localUser.userName);
        builder.Append("\nUser ID: " + Social.localUser.id);
        builder.Append("\nIsUnderage: " + Social.localUser.underage);
        var message = builder.ToString();
        Debug.Log(message);
        Debug.Log("AUTENT OnAuthentication");
        // Marked finished even on failure, so CloudSaveFinished stops waiting either way.
        m_authenticationFinished = true;
        if (success)
        {
            Debug.Log("AUTENT SUCCES");
            // Refills the achievement cache on each successful sign-in; lookups made before the
            // load completes see an empty cache.
            Social.LoadAchievements(achievements =>
            {
                _achievements.Clear();
                if (achievements.Length > 0)
                {
                    foreach (IAchievement achievement in achievements)
                        _achievements.Add(achievement.id, achievement);
                }
            });
        }
        else
        {
            Debug.Log(error);
        }

        PlayerPrefs.Save();
    }

    public void ShowLeaderboard(int leaderboardId = -1)
    {
        Debug.Log("SHOW LEADERBOARD");
        if (Social.localUser.authenticated)
        {
            Debug.Log("AUTENT");
            // Only the default -1 opens the general leaderboard UI; any other number does nothing.
            if (leaderboardId == -1)
            {
                Debug.Log("Show LeaderbordUI");
                Social.ShowLeaderboardUI();
            }
        }
    }

    public void ShowLeaderboard(string id)
    {
        Debug.Log("SHOW LEADERBOARD");
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
        }
    }

    /// <summary>
    /// Achievements keyed by id, filled only after authentication and read by
    /// GetAchievementProgress and IsAchievementCompleted.
    /// </summary>
    private readonly Dictionary<string, IAchievement> _achievements = new Dictionary<string, IAchievement>();

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
            Social.ShowAchievementsUI();
        else
            Authenticate();
    }

    public void ReportLeaderboard(string leaderboardID, long score)
    {
        if (Social.localUser.authenticated)
        {
            if (!string.IsNullOrEmpty(leaderboardID))
            {
                // The report result is ignored.
                Social.ReportScore(score, leaderboardID, success => { });
            }
        }
    }

    public void ReportAchievement(string achievementId, double progress)
    {
        Debug.Log("report Ach: " + achievementId);
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementId, progress, (success) =>
            {
                Debug.Log("reported Ach: " + achievementId);
            });
        }
    }

    public void ReportIncrementAchievement(string achievementId, int steps)
    {
        if (Social.localUser.authenticated)
        {
        }
    }

    public float GetAchievementProgress(string achievementId)
    {
        IAchievement achievement;
        _achievements.TryGetValue(achievementId, out achievement);
        // An id missing from the cache counts as fully done, so before achievements load every id
        // returns 100.
        return achievement != null ? (float)achievement.percentCompleted : 100;
    }

    public bool IsAchievementCompleted(string achievementId)
    {
        IAchievement achievement;
        _achievements.TryGetValue(achievementId, out achievement);
        // Likewise, a missing id reports completed.
        return achievement == null || achievement.completed;
    }

    public void SaveDataToCloud(byte[] savedata)
    {
        Debug.Log("Start push to cloud");
        if (!Social.localUser.authenticated)
        {
            return;
        }
        Debug.Log("cloud PlayGamesPlatform.Instance.SavedGame: " + Encoding.ASCII.GetString(savedata));
        // The parsed save only feeds the crowns log line below; the committed bytes are savedata
        // unchanged.
        var data = SaveManager.Instance.LoadMemorySave(savedata);
        Debug.Log("cloud PlayGamesPlatform.Instance.SavedGame: " + data.Crowns);
        var savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        if (savedGameClient == null)
        {
            return;
        }

        // Opens the single snapshot by name from cache or network; the true argument prefetches
        // both versions' bytes on conflict so ResolveGameSaveConflict can parse them.
        savedGameClient.OpenWithManualConflictResolution("KingCrusherSave", DataSource.ReadCacheOrNetwork,
        true,
        ResolveGameSaveConflict,
        (status, game) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
                var updatedMetadata = builder.Build();

                Debug.Log("SAved MetaData: " + Encoding.ASCII.GetString(savedata));
                // Commits the whole byte array as the snapshot's new contents under a fixed
                // description; the result is only logged.
                savedGameClient.CommitUpdate(game, updatedMetadata, savedata, (status2, game2) =>
                {
                    Debug.Log("on Save Finished: " + status2.ToString());
                    Debug.Log("on Save Finished: " + game2?.Description);
                    Debug.Log("on Save Finished: " + game2?.Filename);

                });
            }
            else
            {
                Debug.Log("cloud status failled: " + status);
            }
        });
    }

    /// <summary>
    /// Called by the saved-game client when two versions of the snapshot clash. A blob that is null
    /// or fails to parse counts as absent. If neither is readable, the local global save is used;
    /// otherwise the only readable one wins, then the one with more crowns, then the later
    /// SaveDate, and full ties choose unmerged. Example: original 12 crowns and unmerged 9 gives
    /// original; both 10 with original saved later also gives original.
    /// </summary>
    private void ResolveGameSaveConflict(IConflictResolver resolver, ISavedGameMetadata original,
    byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData)
    {
        Debug.Log("DEBUG - ResolveGameSaveConflict(): ");
        Debug.Log("resolver is null " + (resolver == null));
        GlobalSave originalSave = null;
        GlobalSave unmergedSave = null;
        try
        {
            Debug.Log("try read original");
            if (originalData == null)
                throw new NullReferenceException("no original data");
            originalSave = SaveManager.Instance.LoadMemorySave(originalData);
        }
        catch (Exception)
        {
            Debug.Log("Fail to Read original");
            originalSave = null;
        }
        try
        {
            Debug.Log("try read unmerge");
            if (unmergedData == null)
                throw new NullReferenceException("no unmerged data");
            unmergedSave = SaveManager.Instance.LoadMemorySave(unmergedData);
        }
        catch (Exception)
        {
            Debug.Log("Fail to Read unmerge");
            unmergedSave = null;
        }

        Debug.Log("finished try");
        if (originalSave == null && unmergedSave == null)
        {
            Debug.Log("no save availlable");
            var global = SaveManager.Instance.LoadGlobal();
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            var updatedMetadata = builder.Build();
            // Neither blob could be read, so the local global save, serialized with protobuf's
            // ToByteArray, is written under the original's metadata.
            resolver.ResolveConflict(original, updatedMetadata, global.ToByteArray());
            return;
        }
        if (unmergedSave != null)
            Debug.Log("une: " + unmergedSave.Crowns);
        if (originalSave != null)
            Debug.Log("ori: " + originalSave.Crowns);

        Debug.Log("1");
        if (originalSave == null)
        {
            Debug.Log("Choose unmerged 1");
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            resolver.ResolveConflict(unmerged, builder.Build(), unmergedData);
            return;
        }
        Debug.Log("2");
        if (unmergedSave == null)
        {
            Debug.Log("Choose Original 1");
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            resolver.ResolveConflict(original, builder.Build(), originalData);
            return;
        }


        Debug.Log("4");

        if (originalSave.Crowns > unmergedSave.Crowns)
        {
            Debug.Log("Choose Original2");
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            resolver.ResolveConflict(original, builder.Build(), originalData);
            return;
        }
        Debug.Log("5");
        if (originalSave.Crowns < unmergedSave.Crowns)
        {
            Debug.Log("Choose unmerged2");
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            resolver.ResolveConflict(unmerged, builder.Build(), unmergedData);
            return;
        }

        Debug.Log("6");
        // On a crowns tie, both SaveDate strings are parsed as DateTime and the strictly later one
        // wins.
        if (DateTime.Parse(originalSave.SaveDate) > DateTime.Parse(unmergedSave.SaveDate))
        {
            Debug.Log("Choose Original3");
            var builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
            resolver.ResolveConflict(original, builder.Build(), originalData);
            return;
        }

        // Reached on equal crowns when the original date is not later than the unmerged one.
        Debug.Log("Choose unmerged3");
        var builder2 = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("une sauvegarde de roi");
        resolver.ResolveConflict(unmerged, builder2.Build(), unmergedData);
        Debug.Log("7");
    }

    public void RestoreDataFromCloud()
    {
        // Reset first; the early returns below leave it false, and it turns true only when the
        // read callback runs.
        RestoreDataFinished = false;
        if (!s_useCloudSave)
        {
            Debug.Log("Do not use Cloud save");
            return;
        }

        Debug.Log("RestoreDataFromCloud()");
        if (!Social.localUser.authenticated)
        {
            return;
        }
        Debug.Log("RestoreDataFromCloud(): autent Succes");
        string saveDataAsString = string.Empty;
        var savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        if (savedGameClient == null)
        {
            return;
        }
        Debug.Log("RestoreDataFromCloud(): client OK: " + Time.realtimeSinceStartup);
        Debug.Log("savedGameClient != null");
        savedGameClient.OpenWithManualConflictResolution("KingCrusherSave", DataSource.ReadCacheOrNetwork,
        true,
        ResolveGameSaveConflict,
        (status, game) =>
        {
            Debug.Log("RestoreDataFromCloud(): completed callback: " + Time.realtimeSinceStartup);

            if (status == SavedGameRequestStatus.Success)
            {
                // Reads the resolved snapshot's bytes; if the open fails, this is never reached
                // and RestoreDataFinished stays false.
                savedGameClient.ReadBinaryData(game, (status2, data) =>
                {
                    Debug.Log("RestoreDataFromCloud(): ReadBinaryData: " + Time.realtimeSinceStartup);
                    if (status2 == SavedGameRequestStatus.Success)
                    {
                        RestoreDataFinished = true;
                        Debug.Log("RestoreDataFromCloud(): " + saveDataAsString + " : " + data.Length + " : " + game.Description + " : " + game.Filename + " : " + Time.realtimeSinceStartup);
                        RestoreSaveFromData(data);
                    }
                    // Set on any read status so that waiters stop even when the data could not be
                    // read.
                    RestoreDataFinished = true;
                });
            }
        });
    }

    /// <summary>
    /// Empty data or a lost sign-in leaves local progress untouched; otherwise SaveManager merges
    /// the cloud bytes into it.
    /// </summary>
    private void RestoreSaveFromData(byte[] saveData)
    {
        Debug.Log("RestoreSaveFromData() - " + saveData + ", " + Social.localUser.authenticated);
        if (saveData == null || saveData.Length == 0)
        {
            return;
        }
        Debug.Log("restore save: data valide");
        if (!Social.localUser.authenticated)
        {
            return;
        }
        
        Debug.Log("restore save: Autent OK");
        SaveManager.Instance.MergeCloudSave(saveData);
    }



    /// <summary>
    /// Coroutine that checks once per frame end, in unscaled real time, whether authentication has
    /// finished. It re-enables cloud save, then clears RestoreDataFinished once OnAuthentication
    /// has run, or after m_requestSaveTimeOut seconds sets it and disables cloud save. Example:
    /// started at 3.0 s with no authentication result, so the first frame after 11.0 s cancels.
    /// </summary>
    public System.Collections.IEnumerator CloudSaveFinished()
    {
        RestoreDataFinished = true;
        m_timeStartRequestSave = Time.realtimeSinceStartup;
        WaitForEndOfFrame frameEnd = new WaitForEndOfFrame();
        s_useCloudSave = true;
        while (true)
        {
            if (m_authenticationFinished == true)
            {
                RestoreDataFinished = false;
                Debug.LogError("Cloud Save OK");
                break;
            }
            else
            {
                // The comparison is strictly greater, so cancelling happens on the first frame
                // after the full timeout.
                if(Time.realtimeSinceStartup > m_timeStartRequestSave+m_requestSaveTimeOut)
                {
                    RestoreDataFinished = true;
                    Debug.LogError("Cloud Save Cancel");
                    s_useCloudSave = false;
                    break;
                }

            }
            yield return frameEnd;
        }
    }

    /// <summary>
    /// Disables cloud restore until CloudSaveFinished runs again.
    /// </summary>
    public void CancelLoadSave()
    {
        s_useCloudSave = false;
    }
}
