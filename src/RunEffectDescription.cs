using System;

/// <summary>
/// A run effect chosen before the run, and its gem modifier (at or above 1 a bonus, below 1 a penalty).
/// </summary>
[Serializable]
public class RunEffectDescription
{
    public RunEffectType Type;
    public float GemModifier = 1f;
}
