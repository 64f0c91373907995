/*
 * Fresh sends GAME_DATA_DIR to a new temporary folder on every call, so saves from one test never
 * reach another. It also resets the engine host, the scene builder and the Play Games platform.
 * Boot and StartFightScene build on it in that order. The child helpers wrap GameStart.Child, and
 * Prefab registers each prefab under UI/ so code loading it by name finds it.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test helpers: a fresh engine and data folder, the game's start, and scene objects built as their prefab would be.
/// </summary>
public static class TestGame
{
    public static void Fresh()
    {
        // The N format gives 32 hex digits without hyphens, so each call gets its own folder.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        EngineHost.Reset();
        // Clearing the builder drops any hand-built scenes a previous test installed.
        EngineHost.SceneBuilder = null;
        GooglePlayGames.PlayGamesPlatform.ResetForTest();
    }

    /// <summary>A fresh engine, then the host's start: managers and the MainMenu scene.</summary>
    public static void Boot()
    {
        Fresh();
        GameStart.Boot();
        EngineHost.Step();
    }

    public static T Child<T>(Component parent, string name) where T : Component { return GameStart.Child<T>(parent.gameObject, name); }

    public static TextMeshProUGUI Text(Component parent, string name) { return Child<TextMeshProUGUI>(parent, name); }

    public static Button Button(Component parent, string name) { return Child<Button>(parent, name); }

    public static T Prefab<T>(string name) where T : Component
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        Resources.Register("UI/" + name, prefab);
        // The component is on the registered prefab, not on an instance, so changes to it shape
        // every later instance.
        return prefab.AddComponent<T>();
    }

    public static EnemyLifebar Lifebar(Component parent)
    {
        EnemyLifebar bar = TestGame.Child<EnemyLifebar>(parent, "Lifebar");
        bar.gameObject.AddComponent<CanvasGroup>();
        bar.ImageLifebar = TestGame.Child<Image>(bar, "Fill");
        return bar;
    }

    // The game's start, then the fight scene with its managers, UI and the map's prefabs; its Start builds the run's route.
    public static MainGameplayUI StartFightScene(int seed, System.Action<MainGameplayUI> more = null)
    {
        Boot();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainGameplay");
        GameObject node = Prefab<LocationNodeView>("LocationNodeView").gameObject;
        node.AddComponent<Image>();
        node.AddComponent<UIImageSwitch>();
        node.AddComponent<LocationNodeTarget>();
        Prefab<LocationLinkView>("LocationLinkView");
        ChooseLocationButton button = Prefab<ChooseLocationButton>("ChooseLocationButton");
        button.TextLocation = TestGame.Child<Text>(button, "Text");
        CanvasTavern tavern = Prefab<CanvasTavern>("CanvasTavern");
        tavern.TextTitle = TestGame.Text(tavern, "Title");
        // All four texts share one TextMeshProUGUI.
        tavern.TextRecruit = tavern.TextRest = tavern.TextContinue = tavern.TextAdReward = TestGame.Text(tavern, "Texts");
        tavern.ButtonRest = TestGame.Button(tavern, "ButtonRest");

        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        scene.AddComponent<AchievementsManager>();
        scene.AddComponent<BackbtnManager>();
        scene.AddComponent<WorldsDefinitions>();
        scene.AddComponent<RunEffectManager>();
        scene.AddComponent<EnemyInformations>();
        // The seed is fixed so every run of a test builds the same route.
        scene.AddComponent<AdventureManager>().CurrentAdventure = new AdventureInformation { Seed = seed };
        scene.AddComponent<DataManager>().EnemyPrefab = EngineHost.NewPrefab("Enemy").AddComponent<EnemyView>();
        MainGameplayUI ui = scene.AddComponent<MainGameplayUI>();
        ui.TextTimer = TestGame.Text(ui, "Timer");
        ui.TextGold = TestGame.Text(ui, "Gold");
        ui.PanelNormal = TestGame.Child<Transform>(ui, "PanelNormal").gameObject;
        ui.ChooseDestinationParent = TestGame.Child<Transform>(ui, "Map").gameObject;
        ui.ButtonTeam = TestGame.Button(ui, "Team");
        ui.EnemyLifebar = Lifebar(ui);
        Transform bars = TestGame.Child<Transform>(ui, "Lifebars");
        ui.EnemyLifebars = new[] { Lifebar(bars), Lifebar(bars) };
        // The callback runs before MainGameplay is added, so its setup is in place when
        // MainGameplay starts.
        more?.Invoke(ui);
        scene.AddComponent<MainGameplay>();
        scene.SetActive(true);
        EngineHost.Step();
        return ui;
    }
}
