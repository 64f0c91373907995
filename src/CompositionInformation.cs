using System;
using System.Collections.Generic;

/// <summary>
/// A team composition: its hero classes, its leaders and its price in the team shop.
/// </summary>
[Serializable]
public class CompositionInformation
{
    public int ID;
    public int Price;
    public bool Locked;
    public List<HeroClass> Classes = new List<HeroClass>();
    public List<LeaderInstance> LeaderDatas = new List<LeaderInstance>();
}
