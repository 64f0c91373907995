/*
 * Tests of the composition and run effect choice scene, and of the composition shop. Boot starts
 * the game and adds a persistent object holding the run managers. It also registers each chapter
 * background under Environments/ and installs a scene builder that builds TeamBuilding by hand and
 * leaves other scenes to GameStart. Every load of TeamBuilding rebuilds the scene through Building
 * and stores it in the static s, which the tests read after Load. The tests check which
 * compositions are offered, which run effects are saved and which scene follows each choice or
 * Back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class TeamBuildingTests
{
    /// <summary>
    /// Reassigned each time the scene is built, so it always holds the latest load's scene.
    /// </summary>
    private static TeamBuildingScene s;

    private static PlayerGameplay Boot(params int[] unlocked)
    {
        TestGame.Boot();
        GameObject m = new GameObject("Run");
        // The object survives scene loads, so its managers stay between TeamBuilding and the
        // scenes that follow.
        Object.DontDestroyOnLoad(m);
        m.AddComponent<HeroInformations>();
        m.AddComponent<HeroCreator>();
        m.AddComponent<MusicListManager>();
        m.AddComponent<RunEffectManager>();
        m.AddComponent<CanvasLoading>().Group = m.AddComponent<CanvasGroup>();
        foreach (string n in m.AddComponent<AdventureManager>().ChapterBackground)
            Resources.Register("Environments/" + n, EngineHost.NewPrefab(n));
        EngineHost.SceneBuilder = n => n == "TeamBuilding" ? Building() : GameStart.BuildScene(n);
        // These indexes are the compositions unlocked for the test.
        PlayerGameplay.Instance.CompositionsUnlocked.AddRange(unlocked);
        return PlayerGameplay.Instance;
    }

    private static void Load()
    {
        SceneManager.LoadScene("TeamBuilding");
        // One step lets the loaded scene start.
        EngineHost.Step();
    }

    private static string Active => SceneManager.GetActiveScene().name;

    private static bool Building()
    {
        GameObject root = new GameObject("TeamBuilding");
        root.SetActive(false);
        root.AddComponent<BackbtnManager>();
        s = root.AddComponent<TeamBuildingScene>();
        s.Compositions = Enumerable.Range(0, 3).Select(i => Composition()).ToList();
        CanvasRunEffectSelection c = s.CanvasRunEffectSelection = Child<CanvasRunEffectSelection>(s, "RunEffects");
        c.gameObject.SetActive(false);
        // Six effect buttons, each with a child text; the first test expects all six effect
        // descriptions.
        c.ChoiceButtons = Enumerable.Range(0, 6).Select(i => Button(c, "Effect")).ToArray();
        c.ChoiceTexts = c.ChoiceButtons.Select(b => Text(b, "Text")).ToArray();
        root.SetActive(true);
        return true;
    }

    private static CompositionUI Composition()
    {
        CompositionUI ui = Child<CompositionUI>(s, "Composition");
        ui.Button = ui.gameObject.AddComponent<Button>();
        ui.TextClasses = Text(ui, "Classes");
        return ui;
    }

    /// <summary>
    /// Sorted, so the checks do not depend on the order in which compositions are offered.
    /// </summary>
    private static string[] Offered => s.Compositions.Select(c => c.TextClasses.text).OrderBy(t => t).ToArray();

    [Fact]
    public void ThreeUnlockedAreOfferedAndChoosingOneStartsTheRun()
    {
        PlayerGameplay player = Boot(1, 3, 4);
        Load();
        Assert.Equal(new[] { "Archer, Archer", "Archer, Archer, Archer", "Archer, Support, Support" }, Offered);
        Assert.Equal(new[] { "Enemies have more life", "Enemies hit harder", "Free rest in taverns", "Less gold", "Lower prices in taverns", "More gold" },
            s.CanvasRunEffectSelection.ChoiceTexts.Select(t => t.text).OrderBy(t => t));
        s.CanvasRunEffectSelection.ChoiceButtons[0].Click();
        // Choosing an effect hides the selection.
        Assert.False(s.CanvasRunEffectSelection.gameObject.activeSelf);

        s.Compositions[0].Button.Click();
        Assert.Equal(player.Composition.Classes, player.Heroes.Select(h => h.ClassType));
        // One chosen effect is saved, and the heroes follow the chosen composition.
        Assert.Single(SaveManager.Instance.CurrentRunSave.RunEffectIndexes);
        Assert.Equal("TeamBuildingLeader", Active);
    }

    [Fact]
    public void ShopBuysWithEnoughGemsOnly()
    {
        PlayerGameplay player = Boot(0);
        player.Gems = 150;
        TeamShopScene shop = new GameObject("TeamShop").AddComponent<TeamShopScene>();
        shop.TextGem = Text(shop, "Gems");
        shop.Content = Child<Transform>(shop, "Content");
        CompositionBuyUI buy = (shop.PrefabCompositionBuy = EngineHost.NewPrefab("Buy")).AddComponent<CompositionBuyUI>();
        buy.ButtonBuy = Button(buy, "Buy");
        buy.TextPrice = Text(buy, "Price");
        EngineHost.Step();
        CompositionBuyUI[] items = shop.Content.gameObject.GetComponentsInChildren<CompositionBuyUI>();
        Assert.Equal(new[] { "0", "0", "0", "100", "200" }, items.Select(i => i.TextPrice.text));
        // The first item, priced at 0, cannot be bought.
        Assert.False(items[0].ButtonBuy.interactable);

        items[3].ButtonBuy.Click();
        items[4].ButtonBuy.Click();
        // 150 gems buy item 3 for 100 and leave 50, too few for item 4 at 200. Only index 3 is
        // added to the saved unlocks.
        Assert.Equal("50", shop.TextGem.text);
        Assert.Equal(new[] { 0, 3 }, SaveManager.Instance.LoadGlobal().CompositionsUnlocked);
    }

    [Fact]
    public void FreeOnesAreOfferedWhenNoneIsUnlocked()
    {
        Boot(7);
        Load();
        // With only index 7 unlocked, the three offered compositions are the free ones.
        Assert.Equal(new[] { "Archer, Archer", "Archer, Archer, Support", "Archer, Support" }, Offered);
    }

    [Fact]
    public void HardCoreGetsTheFixedEffectsAndAWorld()
    {
        Boot().IsHardCore = true;
        Load();
        Assert.False(s.CanvasRunEffectSelection.gameObject.activeSelf);
        s.Compositions[0].Button.Click();
        Assert.Equal(new[] { 13, 14, 5 }, SaveManager.Instance.CurrentRunSave.RunEffectIndexes);
        // A hard-core run skips the choice, saves these three effects, each of which has a
        // description, and picks a world index from 0 to 3.
        Assert.All(SaveManager.Instance.CurrentRunSave.RunEffectIndexes, e => Assert.NotNull(RunEffectManager.Instance.GetRunEffectDescription((RunEffectType)e)));
        Assert.InRange(SaveManager.Instance.CurrentRunSave.WorldIndex, 0, 3);
    }

    [Fact]
    public void SeedMinusOneGoesToPrepareAdventure()
    {
        Boot();
        AdventureManager.Instance.CurrentAdventure = new AdventureInformation { Worlds = new[] { 2 } };
        Load();
        // World 2 loads one of the registered backgrounds.
        Assert.NotNull(GameObject.Find("Snow(Clone)"));
        s.Compositions[0].Button.Click();
        Assert.Equal("PrepareAdventure", Active);
    }

    [Fact]
    public void ApplyBackLeavesOrReopensTheEffects()
    {
        PlayerGameplay player = Boot();
        AdventureManager.Instance.CurrentAdventure = new AdventureInformation();
        Load();
        s.Back();
        // Back from a normal adventure goes to ChooseAdventure.
        Assert.Equal("ChooseAdventure", Active);

        AdventureManager.Instance.CurrentAdventure.DailyChallenge = player.IsHardCore = true;
        Load();
        s.Back();
        Assert.Equal("MainMenu", Active);
        // Back from a daily challenge goes to MainMenu and clears hard-core.
        Assert.False(player.IsHardCore);

        AdventureManager.Instance.CurrentAdventure = null;
        Load();
        s.CanvasRunEffectSelection.ChoiceButtons[0].Click();
        s.Back();
        // With no adventure, the first Back after choosing an effect reopens the selection, and
        // the second Back leaves to MainMenu.
        Assert.True(s.CanvasRunEffectSelection.gameObject.activeSelf);
        s.Back();
        Assert.Equal("MainMenu", Active);
    }
}
