using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's state: the lasting part (gems, crowns, leaders, purchases, tutorial) is saved by
/// SaveManager; the run's part (gold, heroes, encounters) is cleared by EndOfRun.
/// </summary>
public class PlayerGameplay : MonoBehaviour
{
    public static PlayerGameplay Instance;

    public int Gold;
    public int Gems;
    public int Crowns;
    public int TutorialStep;
    public bool NoAds;
    public bool StarterpackBought;
    public bool MercenaryPackBought;
    public bool IsHardCore;
    public bool ShowCredits;
    public bool ShowIntro;

    public List<LeaderInstance> LeadersUnlocked = new List<LeaderInstance>();
    public List<LeaderInstance> PersistentLeader = new List<LeaderInstance>();
    public List<int> CompositionsUnlocked = new List<int>();
    public CompositionInformation Composition;
    public List<HeroInformation> Heroes = new List<HeroInformation>();
    public List<Encounter> Encounters = new List<Encounter>();

    void Awake()
    {
        Instance = this;
    }

    public void AddGold(int amount)
    {
        Gold += amount;
        if (MainGameplayUI.Instance != null)
            MainGameplayUI.Instance.UpdateGold();
    }

    public void RemoveGold(int amount)
    {
        AddGold(-amount);
    }

    /// <summary>
    /// save writes the global save at once (a purchase).
    /// </summary>
    public void AddGems(int amount, bool save = false)
    {
        Gems += amount;
        if (save)
            SaveManager.Instance.SaveGlobal();
    }

    /// <summary>
    /// Shows count in the main menu's gem text; -1 shows the real balance.
    /// </summary>
    public void UpdateGemsVisual(int count)
    {
        if (MainMenuScene.Instance != null)
            MainMenuScene.Instance.TextGem.text = (count == -1 ? Gems : count).ToString();
    }

    public void SetNoAds()
    {
        NoAds = true;
        SaveManager.Instance.SaveGlobal();
    }

    public void SetTutorialStep(int step)
    {
        TutorialStep = step;
        SaveManager.Instance.SaveGlobal();
    }

    public void SetComposition(CompositionInformation composition)
    {
        Composition = composition;
    }

    /// <summary>
    /// The run's heroes: one per class of the composition.
    /// </summary>
    public void InitializeHeroes()
    {
        Heroes.Clear();
        foreach (HeroClass heroClass in Composition.Classes)
            Heroes.Add(HeroCreator.Instance.CreateUnit(heroClass));
    }

    public void EndOfRun()
    {
        Encounters.Clear();
        Heroes.Clear();
        Gold = 0;
        SaveManager.Instance.SaveGlobal();
    }
}
