/*
 * Checks the leader loot reveal: the card it ends on after its animation, skipping the reveal with
 * a screen press, duplicates from a pack turning into XP confirmations, and the hero of the day
 * panel. Boot starts the host, adds the scene managers the reveal reads and registers a canvas
 * prefab whose public fields are all filled by reflection. Show loads that prefab from resources,
 * instantiates it and initializes the clone with a new leader of the given rarity. Each test then
 * reads the clone's fields.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LeaderRevealTests
{
    // The host's start, the scene's managers the reveal reads and its prefab.
    private static void Boot()
    {
        TestGame.Boot();
        new GameObject("SceneManagers", typeof(HeroInformations), typeof(MusicListManager), typeof(InputsManager));
        Prefab();
        // The current music is cleared so the music check at the end of each test sees only what
        // the reveal plays.
        SoundsManager.CurrentMusic = null;
    }

    // Registered as UI/LeaderLootCanvas: one child per reference, three per rarity array.
    private static LeaderLootCanvas Prefab()
    {
        LeaderLootCanvas canvas = TestGame.Prefab<LeaderLootCanvas>("LeaderLootCanvas");
        // Every public field gets a child named after the field and an index. Array fields, which
        // are indexed by rarity 0..2, get three entries, and single references get one.
        foreach (FieldInfo field in typeof(LeaderLootCanvas).GetFields())
        {
            // For array fields the element type decides what each child holds.
            // Array.CreateInstance makes an array of that type with length 3 or 1.
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            Array items = Array.CreateInstance(type, field.FieldType.IsArray ? 3 : 1);
            for (int i = 0; i < items.Length; i++)
            {
                GameObject child = TestGame.Child<Transform>(canvas, field.Name + i).gameObject;
                // SpriteAnimation children get an Image component before the animation component
                // is added.
                if (type == typeof(SpriteAnimation))
                    child.AddComponent<Image>();
                // Sprites are created and named after the child. Colors vary their red part by
                // index (0, 1, 2), so the rarity colors stay distinct. GameObject and Transform
                // fields take the child itself, and any other type is added to the child as a
                // component.
                items.SetValue(type == typeof(Sprite) ? new Sprite { name = child.name } : type == typeof(Color) ? new Color(i, 0, 1)
                    : type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)child.AddComponent(type), i);
            }
            // Single fields take element 0 of the one-element array.
            field.SetValue(canvas, field.FieldType.IsArray ? items : items.GetValue(0));
        }
        return canvas;
    }

    private static LeaderLootCanvas Show(LeaderRarity rarity)
    {
        LeaderLootCanvas shown = Object.Instantiate(Resources.Load<LeaderLootCanvas>("UI/LeaderLootCanvas"));
        shown.Initialize(LeaderInformations.Instance.GetNewLeaderInstance(rarity), false);
        return shown;
    }

    [Fact]
    public void RevealedLeaderEndsOnItsCardWithTheRarityArt()
    {
        Boot();
        LeaderLootCanvas shown = Show(LeaderRarity.Rarity3);
        // Rarity3 maps to index 2 of the rarity arrays. The rarity text is set before the
        // animation runs, while the info panel is still hidden.
        Assert.Equal(("Gold", shown.RarityColors[2]), (shown.TextRarity.text, shown.TextRarity.color));
        Assert.False(shown.LeaderInfoPanel.activeSelf);

        // Four seconds covers the whole reveal.
        EngineHost.Run(4f);
        Assert.Equal(new[] { "Sela", "35", "5", "Support", "Shield", "Supports shield the group at the start of a fight." },
            new[] { shown.TextName, shown.TextLife, shown.TextAttack, shown.TextClass, shown.RareSpellName, shown.RareSpellDescription }.Select(t => t.text));
        Assert.Equal(new[] { shown.RaritySpritesFlag[2], shown.RaritySpritesFrame[2], shown.RaritySpritesSocle[2], MainMenuScene.Instance.Datas.ClassIcons[1] },
            new[] { shown.ImageFlag.sprite, shown.BackgroundFrame.sprite, shown.Socle.sprite, shown.ImageFlagClass.sprite });
        // Only the third trumpet parent, index 2 for Rarity3, is shown.
        Assert.Equal(new[] { false, false, true }, shown.TrumpetsParents.Select(t => t.activeSelf));
        Assert.Equal((true, 1f, 1f), (shown.LeaderInfoPanel.activeSelf, shown.GroupLeaderInfo.alpha, shown.GroupeContinue.alpha));
        Assert.Same(shown.LeaderAnim.Sprites[0], shown.LeaderAnim.GetComponent<Image>().sprite);
        Assert.Equal(MusicListManager.Instance.MusicNewLeader, SoundsManager.CurrentMusic);
    }

    [Fact]
    public void ScreenPressDuringTheRevealSkipsToTheCard()
    {
        Boot();
        LeaderLootCanvas shown = Show(LeaderRarity.Rarity2);
        EngineHost.Run(0.5f);
        // The press comes 0.5 s into the reveal, and one step lets it be handled.
        EngineHost.PressScreen();
        EngineHost.Step();
        Assert.True(shown.LeaderInfoPanel.activeSelf && shown.Root.activeSelf && !shown.TextRarity.gameObject.activeSelf);
        Assert.Equal(MusicListManager.Instance.MusicNewLeader, SoundsManager.CurrentMusic);

        // The stopped reveal does not hide it again.
        EngineHost.Run(2.1f);
        Assert.Equal((1f, 1f, 1f), (shown.GroupLeader.alpha, shown.GroupLeaderInfo.alpha, shown.GroupeContinue.alpha));
    }

    [Fact]
    public void PackOfDuplicatesShowsEachLeaderWithTheXPOfItsRarity()
    {
        Boot();
        // Every non-gold leader is marked unlocked, so any non-gold leader the pack gives is a
        // duplicate.
        foreach (LeaderData data in LeaderInformations.Instance.Leaders.FindAll(l => l.Rarity != LeaderRarity.Rarity3))
            PlayerGameplay.Instance.LeadersUnlocked.Add(new LeaderInstance { LeaderType = data.LeaderType });

        ShopCanvas.BuyStarterPackMethod(true);
        // The pack opens three reveal canvases at once.
        Assert.Equal(3, Object.FindObjectsOfType<LeaderLootCanvas>().Length);
        EngineHost.Run(4f);
        string delete = TranslationBase.Translate("LEADER_DELETE");
        // The formatted texts are sorted ordinally, so the order of the confirmations does not
        // matter. One duplicate is worth 100 XP and two are worth 50.
        Assert.Equal(new[] { 100, 50, 50 }.Select(xp => string.Format(delete, xp)),
            Object.FindObjectsOfType<CanvasConfirmation>().Select(c => c.TextDescription.text).OrderBy(t => t, StringComparer.Ordinal));
    }

    [Fact]
    public void HeroOfTheDayShowsThePortraitSpellAndClassIcon()
    {
        Boot();
        HeroOfTheDayUI hero = new GameObject("HeroOfTheDay").AddComponent<HeroOfTheDayUI>();
        hero.TextContent = TestGame.Text(hero, "TextContent");
        hero.ImageLeader = TestGame.Child<Image>(hero, "ImageLeader");
        hero.ImageFlagClass = TestGame.Child<Image>(hero, "ImageFlagClass");
        // The expected spell text and class icon index 0 follow from the game data for this
        // argument.
        hero.Initialize(2);
        Assert.Equal("Arrows hit two enemies in a row.", hero.TextContent.text);
        Assert.Same(MainMenuScene.Instance.Datas.ClassIcons[0], hero.ImageFlagClass.sprite);
        Assert.NotNull(hero.ImageLeader.sprite);
    }
}
