/*
 * The first instance becomes the static Instance, and any later copy destroys its own GameObject;
 * each frame the tracker advances.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the achievements failed during the run and the run's achievement timers.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
    public static AchievementsManager Instance;

    public ProgressTracker ProgressTracker = new ProgressTracker();
    /// <summary>
    /// A set, so failing the same achievement twice records it once.
    /// </summary>
    public HashSet<AchievementType> FailedAchievements = new HashSet<AchievementType>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        // Unscaled time keeps the timers running when Time.timeScale slows or pauses the game.
        ProgressTracker.Tick(Time.unscaledDeltaTime);
    }

    public void FailAchievement(AchievementType type)
    {
        FailedAchievements.Add(type);
    }
}
