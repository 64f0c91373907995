/*
 * Tests of the end-of-run screen, CanvasGameOver. A hand-built gameplay scene wires the screen's
 * panels, prefabs and buttons. Defeat, victory and ad paths are then driven by clicking buttons
 * found by name and running the host clock. The tests check gem credits under run effects, leader
 * XP gains held to one level, achievement gems, the run-effect modifier, ad doubling and which
 * scene follows.
 */
using System.Collections.Generic;
using com.pelnerix.dts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class EndRunTests
{
    // The gameplay scene's managers and overlay, holding the end-of-run screen inactive as its prefab does.
    private static CanvasGameOver Scene(RunSave run, params Encounter[] encounters)
    {
        CanvasGameOver c = null;
        // c is returned after StartFightScene returns, so the helper relies on this setup lambda
        // having run by then.
        StartFightScene(7, m =>
        {
            SaveManager.Instance.CurrentRunSave = run;
            PlayerGameplay.Instance.Encounters.AddRange(encounters);
            PlayerGameplay.Instance.Composition = new CompositionInformation();
            c = m.CanvasGameOver = Child<CanvasGameOver>(m, "GameOver");
            // Hidden before the rest is added, because the stub's AddComponent wakes a
            // MonoBehaviour only when its object is active in the hierarchy, so parts added under
            // this screen stay unwoken.
            c.gameObject.SetActive(false);
            c.GameOverScreen = c.gameObject.AddComponent<CanvasGroup>();
            c.TextGem = Text(c, "TextGem");
            c.ImageGems = Child<Image>(c, "ImageGems");
            c.EnemiesListParent = c.ParentGemsXP = c.transform;
            c.ImageLose = Child<CanvasGroup>(c, "Lose");
            c.ImageWinShine = Child<Image>(c.ImageWin = Child<CanvasGroup>(c, "Win"), "Shine").gameObject.AddComponent<ActorViewUIStandAlone>();
            (c.MobIconPrefab = c.PrefabXP = c.PrefabLittleGem = Prefab()).AddComponent<Canvas>();
            GameEndAchievements a = Child<GameEndAchievements>(c, "Achievements");
            Text((a.PrefabAchievement = Prefab()).transform, "Name");
            // Panel returns the button group; the object stored is that group's parent, the hidden
            // achievements panel.
            c.ParentPanelAchievements = Panel(a, "NextAchievements", c.ClickAchievements).transform.parent.gameObject;
            // The Gems group is at once scroll panel, gem visual and the panel that Panel hides,
            // and its button group holds both NextGems and DoubleGems.
            c.GemButtons = Panel(c.ScrollPanel = c.GemVisual = Child<CanvasGroup>(c, "Gems"), "NextGems", c.ClickNextGems);
            c.ParentPanelGems = c.ScrollPanel.gameObject;
            (c.ButtonDoubleGems = Button(c.GemButtons, "DoubleGems")).onClick.AddListener(c.ClickDoubleGems);
            c.LeaderButtons = Panel(Child<Transform>(c, "Leaders"), "NextLeader", c.ClickNextLeader);
            c.ParentPanelLeader = c.LeaderButtons.transform.parent.gameObject;
            (c.ButtonDoubleXP = Button(c.LeaderButtons, "DoubleXP")).onClick.AddListener(c.ClickDoubleXP);
            c.LeadersUI = new List<LeaderXPUpgradeUI>();
            // Three leader rows. Level, attack and XP share one Text in each row, so only TextLife
            // holds a value a test can read on its own.
            for (int i = 0; i < 3; i++)
            {
                LeaderXPUpgradeUI l = Child<LeaderXPUpgradeUI>(c.ParentPanelLeader.transform, "Leader");
                l.ImageXP = Child<Image>(l, "ImageXP");
                l.TextLevel = l.TextAttack = l.TextXP = Text(l, "Texts");
                l.TextLife = Text(l, "Life");
                c.LeadersUI.Add(l);
            }
        });
        return c;
    }

    private static GameObject Prefab()
    {
        GameObject prefab = EngineHost.NewPrefab("Prefab");
        prefab.AddComponent<Image>();
        return prefab;
    }

    // A hidden panel whose button group holds its Next button.
    private static CanvasGroup Panel(Component panel, string next, UnityAction click)
    {
        panel.gameObject.SetActive(false);
        CanvasGroup group = Child<CanvasGroup>(panel, "Group");
        Button(group, next).onClick.AddListener(click);
        return group;
    }

    /// <summary>
    /// GameObject.Find matches only objects active in the hierarchy, so the named button must sit
    /// on a shown panel; a miss gives null, and GetComponent then throws.
    /// </summary>
    private static void Click(string name) => GameObject.Find(name).GetComponent<Button>().Click();

    /// <summary>
    /// Joins the stored gem count and the screen's gem text, such as 4, + 4.
    /// </summary>
    private static string Gems(CanvasGameOver c) => PlayerGameplay.Instance.Gems + ", " + c.TextGem.text;

    [Fact]
    public void DefeatCreditsGemFloorsThenLeadersXpAndLeaves()
    {
        CanvasGameOver c = Scene(new RunSave { RunEffectIndexes = { (int)RunEffectType.MoreGold } }, new Encounter(EnemyType.Slime, EnemyType.Goblin), new Encounter(EnemyType.Skeleton));
        LeaderInstance near = new LeaderInstance { Level = 1, XP = 80, Attack = 5, LifeMax = 30 }, far = new LeaderInstance { Level = 1, XP = 240 }, fresh = new LeaderInstance { Level = 1 };
        PlayerGameplay.Instance.Composition.LeaderDatas.AddRange(new[] { near, far, fresh });
        EngineHost.Step();
        MainGameplay.Instance.GameOver();
        EngineHost.Run(5f);
        Assert.Equal("4, + 4", Gems(c)); // 5 x 0.5 floored, twice
        Click("NextGems");
        EngineHost.Run(5f);
        // Each leader gains 25 XP: 80 to 105, 240 to 265, 0 to 25. The first two reach level 2,
        // and far stays there despite its 265.
        Assert.Equal(new[] { 105, 265, 25, 2, 2, 1 }, new[] { near.XP, far.XP, fresh.XP, near.Level, far.Level, fresh.Level }); // one level at most
        Assert.Equal("30 + 5", c.LeadersUI[0].TextLife.text);
        Click("NextLeader");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RunEffectModifierAddsBonusesMultipliesPenaltiesSkipsUnknown()
    {
        Fresh();
        new GameObject("RunEffects").AddComponent<RunEffectManager>();
        // Bonuses add their excess over 1 and penalties multiply: 1 + 0.5 + 0.2 = 1.7, then 1.7 x
        // 0.5 = 0.85, compared to four decimals.
        Assert.Equal(0.85f, CanvasGameOver.CalculateRunEffectModifier(new List<float> { 1.5f, 1.2f, 0.5f }), 4);
        Assert.Equal(1f, CanvasGameOver.CalculateRunEffectModifier(new List<float>()));
        // Index form: 99 matches no run effect and is skipped, and the two known effects combine
        // to 0.96.
        Assert.Equal(0.96f, CanvasGameOver.CalculateRunEffectModifier(new List<int> { (int)RunEffectType.LessGold, (int)RunEffectType.Sales, 99 }), 4);
    }

    [Fact]
    public void AdventureVictoryAddsWonAchievementsGemsThenChooseAdventure()
    {
        CanvasGameOver c = Scene(null, new Encounter(EnemyType.Slime));
        // Two achievements for the adventure, one of which is failed below, so only DontRest
        // should be won.
        AdventureManager.Instance.CurrentAdventure = new AdventureInformation { Achievements = { AchievementType.DontRest, AchievementType.FastRun } };
        PlayerGameplay.Instance.TutorialStep = 6;
        AchievementsManager.Instance.FailAchievement(AchievementType.FastRun);
        c.Open(true);
        EngineHost.Run(3f);
        // GetComponentsInChildren skips inactive objects, so this also needs the achievements
        // panel shown; each entry is a copy of a Prefab() object with one Image.
        Assert.Equal(2, c.ParentPanelAchievements.GetComponentsInChildren<Image>().Length);
        Click("NextAchievements");
        EngineHost.Run(3f);
        Assert.Equal("22, + 22", Gems(c)); // one achievement won, one Slime
        Click("NextGems");
        // On a victory the gems step leads to the adventure choice, where the defeat test ends on
        // the main menu.
        Assert.Equal("ChooseAdventure", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AdsDoubleGemsAndXpAfterAFailedAdShowsNoAd()
    {
        CanvasGameOver c = Scene(null, new Encounter(EnemyType.Wolf));
        LeaderInstance leader = new LeaderInstance { Level = 1 };
        PlayerGameplay.Instance.Composition.LeaderDatas.Add(leader);
        MainGameplay.Instance.GameOver();
        EngineHost.Run(4f);
        MyAdsManager.FailAds = true;
        // finally restores ads even if the click throws, since this class has no Dispose to do it.
        try { Click("DoubleGems"); EngineHost.Run(0.1f); }
        finally { MyAdsManager.FailAds = false; }
        // The failed ad leaves the gems undoubled and opens the no-ad confirmation.
        Assert.Equal("4, + 4", Gems(c));
        Assert.Equal(TranslationBase.Translate("AD_NOAD"), Object.FindObjectsOfType<CanvasConfirmation>()[0].TextDescription.text);
        Click("DoubleGems");
        EngineHost.Run(0.1f);
        // The second, working ad doubles 4 to 8 in both the count and the text.
        Assert.Equal("8, + 8", Gems(c));
        Click("NextGems");
        EngineHost.Run(3f);
        Click("DoubleXP");
        EngineHost.Run(3f);
        Assert.Equal(20, leader.XP);
    }
}
