using UnityEngine;

/// <summary>
/// The run's achievement timers: the run time, counted while not paused.
/// </summary>
public class ProgressTracker
{
    public float RunTime;
    public bool Paused;

    public void Tick(float deltaTime)
    {
        if (!Paused)
        {
            RunTime += deltaTime;
        }
    }

    public void PauseAllTimers()
    {
        Paused = true;
    }

    public void ResumeAllTimers()
    {
        Paused = false;
    }

    public void SaveAchievements()
    {
        PlayerPrefs.SetFloat("AchievementsRunTime", RunTime);
        PlayerPrefs.Save();
    }
}
