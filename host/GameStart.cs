/*
 * Prepares the game before its first scene is shown. Boot registers BuildScene as the hook that
 * fills scenes by name and registers two confirmation prefabs under UI/ paths. It then creates one
 * persistent Managers object that holds every manager component, and loads MainMenu. BuildScene
 * fills that scene with a canvas whose MainMenuScene fields point at newly made children. The
 * canvas's daily button calls the DailyRewardManager that Boot created, so Boot must run first.
 * Child is the shared helper that creates a named child object and returns a component on it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part of the start: builds what the first scene holds (the persistent managers and the
/// MainMenu scene's objects) and the prefabs that scene loads through Resources.
/// </summary>
public static class GameStart
{
    public static void Boot()
    {
        // Assigned before LoadScene at the end, so the hook is in place when MainMenu is built.
        EngineHost.SceneBuilder = BuildScene;
        Resources.Register("UI/CanvasConfirmation", ConfirmationPrefab("CanvasConfirmation"));
        Resources.Register("UI/CanvasNoAd", ConfirmationPrefab("CanvasNoAd"));

        GameObject managers = new GameObject("Managers");
        // Kept inactive while components are added, so Unity defers their Awake until
        // SetActive(true) below, after DailyCooldown and both prefabs are assigned.
        managers.SetActive(false);
        // Survives scene loads, so these managers outlive every scene.
        Object.DontDestroyOnLoad(managers);
        managers.AddComponent<PlayerGameplay>();
        managers.AddComponent<SaveManager>();
        managers.AddComponent<TranslationBase>();
        managers.AddComponent<ResourcesManager>();
        managers.AddComponent<LeaderInformations>();
        managers.AddComponent<CompositionInformations>();
        managers.AddComponent<AdManager>();
        managers.AddComponent<SocialManager>();
        managers.AddComponent<PurchaseManager>();
        managers.AddComponent<CodeStage.AntiCheat.Detectors.TimeCheatingDetector>();
        DailyRewardManager daily = managers.AddComponent<DailyRewardManager>();
        daily.DailyCooldown = new Vector3(24, 0, 0);
        daily.PrefabLittleGem = EngineHost.NewPrefab("LittleGem");
        daily.PrefabLittleGem.AddComponent<Image>();
        daily.PrefabLoadingUI = EngineHost.NewPrefab("LoadingUI");
        managers.SetActive(true);

        SceneManager.LoadScene("MainMenu");
    }

    public static bool BuildScene(string name)
    {
        // Any other scene name builds nothing and reports false.
        if (name != "MainMenu")
        {
            return false;
        }
        GameObject canvas = new GameObject("MainMenu");
        // Inactive for the same reason as the managers: MainMenuScene's Awake and Start run only
        // after its fields are filled.
        canvas.SetActive(false);
        canvas.AddComponent<UIManager>();
        MainMenuScene menu = canvas.AddComponent<MainMenuScene>();
        menu.TextGem = Child<TextMeshProUGUI>(canvas, "TextGem");
        menu.TextTimerDaily = Child<TextMeshProUGUI>(canvas, "TextTimerDaily");
        menu.ChestPlaceHolder = Child<Transform>(canvas, "ChestPlaceHolder");
        menu.ButtonDaily = Child<Button>(canvas, "ButtonDaily");
        menu.ButtonDaily.gameObject.AddComponent<Image>();
        menu.ButtonDaily.gameObject.AddComponent<ActorViewUIStandAlone>();
        // Reads DailyRewardManager.Instance at build time, which needs the managers from Boot to
        // be active already.
        menu.ButtonDaily.onClick.AddListener(DailyRewardManager.Instance.ClickDailyReward);
        canvas.SetActive(true);
        return true;
    }

    private static GameObject ConfirmationPrefab(string name)
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        CanvasConfirmation canvas = prefab.AddComponent<CanvasConfirmation>();
        canvas.TextDescription = Child<TextMeshProUGUI>(prefab, "TextDescription");
        canvas.YesButton = Child<Button>(prefab, "Yes");
        canvas.NoButton = Child<Button>(prefab, "No");
        return prefab;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        // Every GameObject already has a Transform, so for that type GetComponent returns it;
        // other types are added.
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }
}
