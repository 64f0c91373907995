/// <summary>
/// A benediction or malediction from an event, lasting for a number of fights.
/// </summary>
public class EventSpecialEffect
{
    public int Type;
    public int RemainingFight;
    public bool Benediction;

    public bool IsBenediction()
    {
        return Benediction;
    }
}
