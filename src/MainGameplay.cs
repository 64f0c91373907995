using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight scene's manager: the player's groups, the board, the run's history and effects.
/// </summary>
public class MainGameplay : MonoBehaviour
{
    public static MainGameplay Instance;

    public StatsData Datas = new StatsData();
    public Board Board;
    public GameHistoryManager GameHistory;
    public List<HeroGroupView> PlayerGroups = new List<HeroGroupView>();
    public List<int> CurrentRunEffectType = new List<int>();
    public EventSpecialEffect SpecialEffect;
    public bool FreeTavernHeal;
    public bool NoHeal;
    public int SalesValue;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        GameHistory = gameObject.AddComponent<GameHistoryManager>();
        if (SaveManager.Instance.CurrentRunSave != null)
        {
            CurrentRunEffectType.AddRange(SaveManager.Instance.CurrentRunSave.RunEffectIndexes);
            FreeTavernHeal = CurrentRunEffectType.Contains((int)RunEffectType.FreeTavernHeal);
            if (CurrentRunEffectType.Contains((int)RunEffectType.Sales))
                SalesValue = Datas.SalesValue;
            GameHistory.CurrentWorld = SaveManager.Instance.CurrentRunSave.WorldIndex;
        }
        // An adventure's seed gives its route; -1 (or no adventure) a random one.
        AdventureInformation adventure = AdventureManager.Instance.CurrentAdventure;
        GameHistory.StartRun(adventure != null && adventure.Seed != -1 ? adventure.Seed : Random.Range(0, int.MaxValue));
    }

    /// <summary>
    /// Adds a hero of that class to its group, making the group if there is none.
    /// </summary>
    public HeroView AddHeroTavern(HeroInformation infos)
    {
        HeroGroupView group = GetGroup(infos.ClassType);
        if (group == null)
        {
            group = new GameObject("Group" + infos.ClassType).AddComponent<HeroGroupView>();
            group.ClassType = infos.ClassType;
            group.transform.position = GetPosition("HeroDisplay" + PlayerGroups.FindAll(g => !g.IsInvocation).Count);
            PlayerGroups.Add(group);
        }
        HeroView hero = new GameObject(infos.ClassType.ToString()).AddComponent<HeroView>();
        hero.transform.SetParent(group.transform, false);
        hero.Life = hero.LifeMax = infos.LifeMax;
        group.Units.Add(hero);
        group.UnitDisperse();
        hero.Destination = hero.transform.position;
        return hero;
    }

    /// <summary>
    /// Ends the run as a defeat and opens the end-of-run screen.
    /// </summary>
    public void GameOver()
    {
        MainGameplayUI.Instance.CanvasGameOver.Open(false);
    }

    /// <summary>
    /// Ends the run the same way once every player group is dead.
    /// </summary>
    public void CheckDefeat()
    {
        if (PlayerGroups.TrueForAll(g => g.Units.TrueForAll(u => u.Life <= 0)))
        {
            GameOver();
        }
    }

    public EventSpecialEffect GetEventSpecialEffect()
    {
        return SpecialEffect != null && SpecialEffect.RemainingFight > 0 ? SpecialEffect : null;
    }

    public HeroGroupView GetGroup(HeroClass heroClass)
    {
        return PlayerGroups.Find(g => g.ClassType == heroClass);
    }

    /// <summary>
    /// The position of the scene's object of that name (HeroDisplay0, HeroDisplay1, ...).
    /// </summary>
    public Vector3 GetPosition(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}
