using System;

/// <summary>
/// An item found during a run, placed in a hero class's inventory.
/// </summary>
[Serializable]
public class HeroItem
{
}
