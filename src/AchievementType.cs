/// <summary>
/// Conditions a run can be judged by for achievements.
/// </summary>
public enum AchievementType
{
    DontRecruitHero,
    DontRest,
    NoHeroLost,
    FastRun
}
