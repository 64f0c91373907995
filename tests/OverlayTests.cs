/*
 * Exercises the fight scene's overlay: pausing with the back key, quitting as a defeat, the faked
 * gold counter, the confirmation for an unplaced found item, and the enemy life bars. The
 * constructor starts the fight scene with seed 7. Its callback builds the overlay children the
 * scene holds: the pause menu, an inactive game over canvas, the item found canvas, and an
 * inventory whose class prefab has one slot. It then closes the item found canvas and steps once,
 * so every test starts with no menu open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class OverlayTests
{
    private readonly MainGameplayUI m_ui;
    private readonly CanvasGameOver m_over;

    // The fight scene's managers and overlay as the scene holds them.
    public OverlayTests()
    {
        m_ui = StartFightScene(7, ui =>
        {
            ui.PauseMenu = Child<Transform>(ui, "PauseMenu").gameObject;
            CanvasGameOver over = ui.CanvasGameOver = Child<CanvasGameOver>(ui, "CanvasGameOver");
            over.TextGem = Text(over, "TextGem");
            over.ImageWin = Child<CanvasGroup>(over, "Win");
            over.ImageLose = Child<CanvasGroup>(over, "Lose");
            over.GameOverScreen = over.gameObject.AddComponent<CanvasGroup>();
            // The game over canvas starts inactive, so a test can tell when it is shown.
            over.gameObject.SetActive(false);
            ui.CanvasItemFound = Child<CanvasItemFound>(ui, "CanvasItemFound");
            ui.CanvasItemFound.ItemSlot = Child<DragSlot>(ui.CanvasItemFound, "Slot");
            CanvasInventory inventory = ui.CanvasInventory = Child<CanvasInventory>(ui, "CanvasInventory");
            inventory.ClassParent = inventory.transform;
            inventory.ArtifactTitle = Child<Transform>(ui, "Title").gameObject;
            ClassInventoryUI prefab = inventory.ClassInventoryPrefab = EngineHost.NewPrefab("Class").AddComponent<ClassInventoryUI>();
            prefab.Slots = new[] { Child<DragSlot>(prefab, "Slot") };
        });
        m_over = m_ui.CanvasGameOver;
        m_ui.CloseCanvasItemFound();
        EngineHost.Step();
    }

    private GameObject Obj(string name) { return Child<Transform>(m_ui, name).gameObject; }

    private static EnemyView Enemy(int cell)
    {
        EnemyView enemy = new GameObject("Enemy").AddComponent<EnemyView>();
        enemy.CurrentCell = cell;
        // Both values are 60, so setting Life to 15 later reads as a fill of 0.25.
        enemy.LifeMax = enemy.Life = 60;
        return enemy;
    }

    [Fact]
    public void BackKeyPausesTimeAndTimersAndResumesBoth()
    {
        ProgressTracker tracker = AchievementsManager.Instance.ProgressTracker;
        EngineHost.PressKey(KeyCode.Escape);
        // One step lets the key press be handled before time and run time are read.
        EngineHost.Step();
        float run = tracker.RunTime, time = Time.time;
        EngineHost.Run(1);
        Assert.True(m_ui.IsPaused && m_ui.PauseMenu.activeSelf);
        // A full second of host time passes, yet Time.time and the tracker's run time stay frozen
        // while paused.
        Assert.Equal((run, time), (tracker.RunTime, Time.time));
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1);
        Assert.False(m_ui.PauseMenu.activeSelf);
        // After the second press both clocks advance by nearly the full second again.
        Assert.True(tracker.RunTime > run + 0.9f && Time.time > time + 0.9f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void QuitEndsTheRunAsADefeatOnTheMapOrInAFight(bool onMap)
    {
        // An active destination chooser marks the player as being on the map.
        m_ui.ChooseDestinationParent.SetActive(onMap);
        List<HeroGroupView> groups = MainGameplay.Instance.PlayerGroups;
        foreach (float life in new[] { 5f, 10f })
        {
            HeroGroupView group = new GameObject("Group").AddComponent<HeroGroupView>();
            group.Units.Add(group.gameObject.AddComponent<HeroView>());
            group.Units[0].Life = life;
            groups.Add(group);
        }
        // The death of one group out of two does not show the game over screen.
        groups[0].ForceKill();
        Assert.False(m_over.gameObject.activeSelf);
        m_ui.Pause();
        m_ui.ClickQuit();
        Assert.True(m_over.gameObject.activeSelf && m_over.ImageLose.gameObject.activeSelf && !m_over.ImageWin.gameObject.activeSelf);
        // On the map the surviving group keeps its 10 life, while in a fight it drops to 0. In
        // both cases time scale is back at 1 after the pause.
        Assert.Equal((onMap ? 10 : 0, 1f), (groups[1].Units[0].Life, Time.timeScale));
    }

    [Fact]
    public void GoldCountSnapsBackToTheRealGoldAndNeverGoesNegative()
    {
        PlayerGameplay.Instance.Gold = 40;
        // The text is checked after each faked update: 15 from a fake 10 plus 5, the real 40 once
        // the faked updates run out, and 32 after two more are added.
        m_ui.SetFakeGoldAmount(10);
        m_ui.AddFakedCount(2);
        m_ui.FakeUpdateGold(5);
        Assert.Equal("15", m_ui.TextGold.text);
        m_ui.FakeUpdateGold(5);
        m_ui.FakeUpdateGold(5);
        Assert.Equal("40", m_ui.TextGold.text);
        m_ui.AddFakedCount(2);
        m_ui.FakeUpdateGold(7);
        Assert.Equal("32", m_ui.TextGold.text);
    }

    [Fact]
    public void UnplacedFoundItemAsksBeforeItIsLost()
    {
        // Two classes give the inventory two class panels, which are counted later.
        PlayerGameplay.Instance.Composition = new CompositionInformation { Classes = { HeroClass.Archer, HeroClass.Support } };
        m_ui.ShowCanvasItemFound(new HeroItem());
        m_ui.OpenInventory();
        // Opening the inventory while the found item is unplaced raises one confirmation, and Yes
        // lets the item go.
        Assert.Single(Object.FindObjectsOfType<CanvasConfirmation>()).YesButton.Click();
        EngineHost.Step();
        Assert.True(m_ui.ForceNextItem && !m_ui.CanvasItemFoundVisible() && !m_ui.IsInMenu);
        // ForceNextItem is cleared so the second found item is shown.
        m_ui.ForceNextItem = false;
        m_ui.ShowCanvasItemFound(new HeroItem());
        EngineHost.Step();
        ClassInventoryUI[] classes = m_ui.CanvasInventory.gameObject.GetComponentsInChildren<ClassInventoryUI>();
        Assert.Equal(2, classes.Length);
        // The found item is placed in the second class before the inventory opens, so no
        // confirmation is raised.
        classes[1].SetItem(m_ui.CanvasItemFound.gameObject.GetComponentInChildren<DragItem>());
        m_ui.OpenInventory();
        Assert.Empty(Object.FindObjectsOfType<CanvasConfirmation>());
        Assert.True(m_ui.ForceNextItem && !m_ui.CanvasItemFoundVisible());
    }

    [Fact]
    public void OneEnemyGetsTheLargeBarSeveralGetMovingBarsThatFollowLifeAndCell()
    {
        m_ui.SetLifeBars(new List<EnemyView> { Enemy(1) });
        GameObject group = m_ui.EnemyLifebars[0].transform.parent.gameObject;
        // With a single enemy the large bar is used and the group of small bars stays hidden.
        Assert.True(m_ui.EnemyLifebar.gameObject.activeSelf && !group.activeSelf);
        EnemyView enemy = Enemy(2);
        m_ui.SetLifeBars(new List<EnemyView> { Enemy(0), enemy });
        EnemyLifebar bar = m_ui.EnemyLifebars[1];
        Assert.True(!m_ui.EnemyLifebar.gameObject.activeSelf && group.activeSelf);
        // Cell 0 sits at -32 and cell 2 at 32, so a bar for cell 1 belongs at 0.
        Assert.Equal((-32f, 32f), (m_ui.EnemyLifebars[0].transform.localPosition.x, bar.transform.localPosition.x));
        enemy.Life = 15;
        // 15 of 60 life gives a fill of 0.25.
        Assert.Equal(0.25f, bar.ImageLifebar.fillAmount);
        enemy.CurrentCell = 1;
        // The bar has 0.6 s to slide to cell 1's position.
        EngineHost.Run(0.6f);
        Assert.Equal(0f, bar.transform.localPosition.x, 3);
        enemy.Life = 0;
        EngineHost.Step();
        // The dead enemy's bar hides while the other bar stays shown.
        Assert.True(!bar.gameObject.activeSelf && m_ui.EnemyLifebars[0].gameObject.activeSelf);
    }
}
