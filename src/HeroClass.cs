/// <summary>
/// The hero classes a player can field.
/// </summary>
public enum HeroClass
{
    Archer,
    Support
}
