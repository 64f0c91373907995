public static class GameplayTools
{
    /// <summary>
    /// The units of that class the player has on the fight scene.
    /// </summary>
    public static int GetHeroCount(HeroClass heroClass)
    {
        HeroGroupView group = MainGameplay.Instance.GetGroup(heroClass);
        return group != null ? group.UnitsCount : 0;
    }
}
