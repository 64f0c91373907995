/// <summary>
/// One fight of the run: its enemies, whose data give the gems and XP won.
/// </summary>
public class Encounter
{
    public EnemyType[] Enemies;

    public Encounter(params EnemyType[] enemies)
    {
        Enemies = enemies;
    }

    public int GetGemWon()
    {
        int gems = 0;
        foreach (EnemyType enemy in Enemies)
        {
            gems += EnemyInformations.Instance.EnemiesDic[enemy].Gems;
        }
        return gems;
    }

    public int GetXPWon()
    {
        int xp = 0;
        foreach (EnemyType enemy in Enemies)
        {
            xp += EnemyInformations.Instance.EnemiesDic[enemy].XP;
        }
        return xp;
    }
}
