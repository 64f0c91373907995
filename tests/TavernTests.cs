/*
 * Tests of the tavern screen, run on top of a fight scene. Open builds that scene and registers
 * the UI prefabs the tavern and tutorial use. It fills every empty public field with a named
 * child, seeds the heroes, gold, composition and tutorial index, wires the four buttons and
 * initializes the tavern. The tests then click through the screen and read shared static views of
 * the scene. Panel, and so Cost, expect exactly one recruit panel to exist. Price opens a tavern
 * with 100 gold, lets a test change the price data, and returns the first slot's shown price.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TavernTests
{
    // Each empty object or component field gets a child of its name.
    private static T Fill<T>(T c) where T : Component
    {
        // Reflection uses the static type T, so only fields declared on T are filled. Fields that
        // already hold a value are left alone, so fields set by hand before Fill are kept.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A TMP_Text field gets a TextMeshProUGUI, because an abstract type cannot be added as
            // a component.
            Type t = f.FieldType == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : f.FieldType;
            if (f.GetValue(c) == null && (t == typeof(GameObject) || t.IsSubclassOf(typeof(Component))))
            {
                // A GameObject field gets the child's game object itself; a component field gets
                // that component added to the child.
                GameObject go = TestGame.Child<Transform>(c, f.Name).gameObject;
                f.SetValue(c, t == typeof(GameObject) ? go : go.AddComponent(t));
            }
        }
        return c;
    }

    private static T Prefab<T>(string name) where T : Component { return Fill(TestGame.Prefab<T>(name)); }

    // The fight scene with a full Support and hurt Archers (50/80); the tavern opens as the route opens it.
    private static CanvasTavern Open(int gold, int archers = 1, int tutorial = 0, params int[] effects)
    {
        // The callback runs before MainGameplay is added, so the run save with its effects and the
        // extra managers exist when it starts.
        TestGame.StartFightScene(7, ui =>
        {
            // The collection initializer adds every given effect index to the run save.
            SaveManager.Instance.CurrentRunSave = new com.pelnerix.dts.RunSave { RunEffectIndexes = { effects } };
            foreach (Type type in new[] { typeof(InputsManager), typeof(UIManager), typeof(HeroCreator), typeof(HeroInformations), typeof(MusicListManager), typeof(Camera) })
                ui.gameObject.AddComponent(type);
            Fill(ui);
        });
        Prefab<Transform>("TutoHandUI");
        Prefab<Transform>("HighlightMedium");
        Prefab<CanvasTutoMessage>("CanvasTutoMessage");
        CanvasMessage panel = Prefab<CanvasMessage>("CanvasRecruitTavern");
        // Fill created ButtonClose as a bare object, and Click looks up a Button on it, so one is
        // added here.
        panel.ButtonClose.AddComponent<Button>();
        panel.TextAdReward.transform.SetParent(panel.ButtonAd.transform);
        // All three slots start hidden. The tutorial test expects slot 1 to stay hidden, so the
        // tavern shows only the slots it offers.
        for (int i = 0; i < 3; i++)
        {
            panel.Slots.Add(Fill(TestGame.Button(panel, "Slot").gameObject.AddComponent<UnitInfosBuy>()));
            panel.Slots[i].gameObject.SetActive(false);
        }
        // This is a second, unregistered CanvasTavern prefab; the tests instantiate it, and its
        // buttons are moved under TavernContent.
        CanvasTavern prefab = Fill(EngineHost.NewPrefab("CanvasTavern").AddComponent<CanvasTavern>());
        foreach (Button b in new[] { prefab.ButtonRest, prefab.ButtonRecruit, prefab.ButtonAd, prefab.ButtonContinue })
            b.transform.SetParent(prefab.TavernContent.transform);
        MainGameplay main = Fill(MainGameplay.Instance);
        for (int i = 0; i < 3; i++)
        {
            main.Board.Cases.Add(TestGame.Child<BoardCase>(main.Board, "Case"));
            // The tutorial test expects the recruited Archer group to move to HeroDisplay1, at (1,
            // 0, 0).
            TestGame.Child<Transform>(main, "HeroDisplay" + i).position = new Vector3(i, 0, 0);
        }
        // With no random price change and no chance of a higher price, the shown prices follow the
        // data exactly.
        main.Datas.ChanceHigherPrice = main.Datas.PriceRandomVariation = 0;
        main.AddHeroTavern(HeroCreator.Instance.CreateUnit(HeroClass.Support));
        for (int i = 0; i < archers; i++)
            main.AddHeroTavern(HeroCreator.Instance.CreateUnit(HeroClass.Archer)).Life = 50;
        PlayerGameplay.Instance.AddGold(gold);
        PlayerGameplay.Instance.Composition = new CompositionInformation { Classes = { HeroClass.Archer, HeroClass.Support } };
        AdventureManager.Instance.CurrentAdventure = new AdventureInformation { TutorialIndex = tutorial };
        CanvasTavern tavern = Object.Instantiate(prefab);
        tavern.ButtonRest.onClick.AddListener(tavern.OnClickHeal);
        tavern.ButtonRecruit.onClick.AddListener(tavern.OnClickRecruit);
        tavern.ButtonAd.onClick.AddListener(tavern.OnClickAdvert);
        tavern.ButtonContinue.onClick.AddListener(tavern.OnClickContinue);
        // Initialize comes last, after gold, heroes, composition and tutorial index are all in
        // place.
        tavern.Initialize(main.GameHistory);
        return tavern;
    }

    /// <summary>
    /// Single throws if no recruit panel is open or if more than one is.
    /// </summary>
    private static CanvasMessage Panel { get { return Object.FindObjectsOfType<CanvasMessage>().Single(); } }

    private static string Cost { get { return Panel.Slots[0].TextCost.text; } }

    private static void Click(Component c) { c.GetComponent<Button>().Click(); }

    private static int Gold { get { return PlayerGameplay.Instance.Gold; } }

    private static MainGameplay Main { get { return MainGameplay.Instance; } }

    [Fact]
    public void RestAdRecruitAndContinue()
    {
        CanvasTavern tavern = Open(20);
        // Gold goes from 20 to 0 after resting and buying the 5-gold Archer, so the rest costs the
        // other 15.
        tavern.ButtonRest.Click();
        Assert.Equal(new[] { 100f, 80f }, Main.PlayerGroups.Select(g => g.Units[0].Life));
        Assert.False(tavern.ButtonRest.interactable);
        // One Archer is owned, so the next one is priced from PriceHero2. It is set after Open, so
        // the price is read when the panel opens.
        Main.Datas.PriceHero2 = 5;
        tavern.ButtonRecruit.Click();
        CanvasMessage panel = Panel;
        Assert.Equal(new[] { "Archer", "5" }, new[] { panel.Slots[0].TextName.text, Cost });
        Click(Panel.Slots[0]);
        Assert.Equal(0, Gold);
        HeroGroupView archers = Main.GetGroup(HeroClass.Archer);
        Assert.Equal(2, archers.UnitsCount);
        // The recruit effect spawns at the new unit's destination.
        Assert.Equal(archers.Units[1].Destination, GameObject.Find("PrefabFXRecruit(Clone)").transform.position);
        // After the purchase the slot shows the price of the next Archer, taken from price data
        // this test does not change.
        Assert.Equal("20", Cost);

        Click(panel.ButtonClose.transform);
        tavern.ButtonContinue.Click();
        // Continue places both groups on two different board cases, writes run.sav to the data
        // folder and switches to the map music.
        Assert.Equal(2, Main.PlayerGroups.Select(g => g.Case).Distinct().Count(c => c != null));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "run.sav")));
        Assert.Equal(MusicListManager.Instance.MusicMap, SoundsManager.CurrentMusic);
        EngineHost.Step();
        // Unity's overloaded equality makes the destroyed tavern compare equal to null after one
        // step.
        Assert.True(tavern == null);
    }

    private static int Price(int archers, Action<StatsData> data)
    {
        CanvasTavern tavern = Open(100, archers);
        data(Main.Datas);
        tavern.ButtonRecruit.Click();
        return int.Parse(Cost);
    }

    [Fact]
    public void PriceSteps()
    {
        // With a 100% chance of a higher price, a base of 100 must come out between 140 and 210.
        Assert.InRange(Price(0, d => { d.PriceHero1 = 100; d.ChanceHigherPrice = 100; }), 140, 210);
        // A random variation of 5 keeps a base of 100 between 95 and 104.
        Assert.InRange(Price(0, d => { d.PriceHero1 = 100; d.PriceRandomVariation = 5; }), 95, 104);
        // 3 units: PriceHero4 30, class modifier x1.5 = 45, 10% sales truncated = 4 off; the refill keeps 41
        Assert.Equal(41, Price(3, d => { d.PriceHero5 = 2; Main.SalesValue = 10; HeroInformations.Instance.Heroes[HeroClass.Archer].CostModifier = 1.5f; }));
        Click(Panel.Slots[0]);
        Assert.Equal("41", Cost);
    }

    [Fact]
    public void FreeHealAndSalesRunEffectsReachTheTavern()
    {
        CanvasTavern tavern = Open(0, 1, 0, (int)RunEffectType.FreeTavernHeal, (int)RunEffectType.Sales);
        // With free heal, the Archer is already back to 80 when the tavern opens, without gold.
        Assert.Equal(80f, Main.GetGroup(HeroClass.Archer).Units[0].Life);
        Main.Datas.PriceHero2 = 100;
        tavern.ButtonRecruit.Click();
        // The Sales effect takes 20 off a price of 100.
        Assert.Equal("80", Cost);
    }

    [Fact]
    public void ShortGoldLocksRestAndShakesThenTheAdsGold()
    {
        Assert.False(Open(15, 0).ButtonRest.interactable); // full life
        CanvasTavern tavern = Open(0);
        // The Archer is hurt, but with 0 gold the rest button stays locked.
        Assert.False(tavern.ButtonRest.interactable);
        tavern.ButtonRecruit.Click();
        TextMeshProUGUI text = MainGameplayUI.Instance.TextGold;
        Color color = text.color;
        Click(Panel.Slots[0]);
        // Buying without enough gold flashes the gold text red, puts its color back within a
        // second and adds no unit.
        Assert.Equal(Color.red, text.color);
        EngineHost.Run(1f);
        Assert.Equal(color, text.color);
        Assert.Equal(1, Main.GetGroup(HeroClass.Archer).UnitsCount);

        // The first ad is made to fail, which opens a confirmation showing the no-ad text.
        MyAdsManager.FailAds = true;
        Panel.ButtonAd.Click();
        EngineHost.Run(0.1f);
        MyAdsManager.FailAds = false;
        Assert.Equal(TranslationBase.Translate("AD_NOAD"), Object.FindObjectsOfType<CanvasConfirmation>().Single().TextDescription.text);
        Panel.ButtonAd.Click();
        EngineHost.Run(0.1f);
        Click(Panel.ButtonClose.transform);
        // The second ad succeeds, and its 20 gold is enough to unlock the rest.
        Assert.Equal(20, Gold);
        Assert.True(tavern.ButtonRest.interactable);
        Main.NoHeal = true;
        // NoHeal locks the rest again once CheckHealAvailable runs, even with enough gold.
        tavern.CheckHealAvailable();
        Assert.False(tavern.ButtonRest.interactable);
    }

    [Fact]
    public void TutorialOffersOneArcherAtHalfPriceThenLeadsToContinue()
    {
        CanvasTavern tavern = Open(20, 0, 1);
        Button[] buttons = { tavern.ButtonRest, tavern.ButtonRecruit, tavern.ButtonAd, tavern.ButtonContinue };
        // In the tutorial only Recruit is usable at first.
        Assert.Equal(new[] { false, true, false, false }, buttons.Select(b => b.interactable));
        tavern.ButtonRecruit.Click();
        CanvasMessage panel = Panel;
        Button close = panel.ButtonClose.GetComponent<Button>();
        Assert.Equal("5", Cost);
        // The tutorial offers a single Archer for 5 and hides the ad; Close stays locked until the
        // next tutorial message is dismissed.
        Assert.False(panel.Slots[1].gameObject.activeSelf || close.interactable || panel.ButtonAd.gameObject.activeSelf);
        Click(Panel.Slots[0]);
        EngineHost.Step();
        Assert.Equal(TranslationBase.Translate("ADV_1_TUTO_TAVERN_2"), Object.FindObjectsOfType<CanvasTutoMessage>().Single().TextMessage.text);
        EngineHost.PressScreen();
        EngineHost.Step();
        close.Click();
        // After closing, the Archer group stands at HeroDisplay1, and only Continue is left
        // usable.
        Assert.Equal(new Vector3(1, 0, 0), Main.GetGroup(HeroClass.Archer).transform.position);
        Assert.Equal(new[] { false, false, false, true }, buttons.Select(b => b.interactable));
    }
}
