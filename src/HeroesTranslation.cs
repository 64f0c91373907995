/// <summary>
/// Class and leader spell names, read from TranslationBase's table.
/// </summary>
public static class HeroesTranslation
{
    /// <summary>
    /// The class name goes upper case into the key, for example Archer becomes "CLASS_ARCHER".
    /// </summary>
    public static string GetClassName(HeroClass heroClass)
    {
        return TranslationBase.Translate("CLASS_" + heroClass.ToString().ToUpper());
    }

    public static string GetLeaderSpellName(HeroClass heroClass, int capacity)
    {
        // Support with capacity 2 builds the key "LEADER_SPELL_NAME_SUPPORT_2".
        return TranslationBase.Translate(string.Format("LEADER_SPELL_NAME_{0}_{1}", heroClass.ToString().ToUpper(), capacity));
    }

    public static string GetLeaderSpellDesc(HeroClass heroClass, int capacity)
    {
        return TranslationBase.Translate(string.Format("LEADER_SPELL_DESC_{0}_{1}", heroClass.ToString().ToUpper(), capacity));
    }
}
