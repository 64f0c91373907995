/// <summary>
/// A leader the player owns, with its level, XP and current stats.
/// </summary>
[System.Serializable]
public class LeaderInstance
{
    public int LeaderType;
    public string Name;
    public HeroClass HeroClass;
    public int LeaderCapacity;
    public int Level;
    public int XP;
    public float Attack;
    public float LifeMax;
}
