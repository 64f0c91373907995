public class LeadersGenerator
{
    /// <summary>
    /// One level more, with the leader's Attack and LifeMax gains.
    /// </summary>
    public void GiveLevelLeader(LeaderInstance leader)
    {
        LeaderData data = LeaderInformations.Instance.GetLeaderFromType(leader.LeaderType);
        leader.Level++;
        leader.Attack += data.AttackGain;
        leader.LifeMax += data.LifeGain;
    }
}
