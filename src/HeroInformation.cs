using System;

/// <summary>
/// A hero of a class: its life, its tavern cost and its class's cost modifier.
/// </summary>
[Serializable]
public class HeroInformation
{
    public HeroClass ClassType;
    public float LifeMax;
    public int Cost;
    public float CostModifier = 1f;
}
