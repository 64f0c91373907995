using System;
using System.Collections.Generic;

/// <summary>
/// An adventure: its worlds (numbered from 1), its seed (-1 for a random one), its achievements
/// and the gems each achievement won gives.
/// </summary>
[Serializable]
public class AdventureInformation
{
    public int[] Worlds = { 1 };
    public int Seed = -1;
    public bool DailyChallenge;
    public int TutorialIndex;
    public List<AchievementType> Achievements = new List<AchievementType>();
    public int AchievementGems = 20;
}
