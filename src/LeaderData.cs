/// <summary>
/// A leader of the game: its base stats and what each level adds.
/// </summary>
[System.Serializable]
public class LeaderData
{
    public int LeaderType;
    public string Name;
    public HeroClass Class;
    public LeaderRarity Rarity;
    public int LeaderCapacity;
    public float Life;
    public float Attack;
    public float LifeGain;
    public float AttackGain;

    public LeaderData(int leaderType, string name, HeroClass heroClass, LeaderRarity rarity, int capacity, float life, float attack, float lifeGain, float attackGain)
    {
        LeaderType = leaderType;
        Name = name;
        Class = heroClass;
        Rarity = rarity;
        LeaderCapacity = capacity;
        Life = life;
        Attack = attack;
        LifeGain = lifeGain;
        AttackGain = attackGain;
    }
}
