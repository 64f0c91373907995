/*
 * Runs the main menu: it shows the gem count, starts the daily reward logic on load, and opens
 * confirmation panels. Each panel is a new instance of the UI/CanvasConfirmation prefab that
 * GameStart registers, loaded through ResourcesManager. Start depends on PlayerGameplay and
 * DailyRewardManager already existing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main menu scene: gems, the daily chest and its confirmation panels.
/// </summary>
public class MainMenuScene : MonoBehaviour
{
    public static MainMenuScene Instance;

    public Button ButtonDaily;
    public Transform ChestPlaceHolder;
    public TextMeshProUGUI TextGem;
    public TextMeshProUGUI TextTimerDaily;

    public StatsData Datas = new StatsData();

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
        TextGem.text = PlayerGameplay.Instance.Gems.ToString();
        DailyRewardManager.Instance.OnSceneLoad();
    }

    public static void ShowConfirmationPanel(string description)
    {
        // Passes null for both answers, for a panel that only informs.
        ShowDailyConfirmation(description, null, null);
    }

    public static void ShowDailyConfirmation(string description, UnityAction yes, UnityAction no)
    {
        // ResourcesManager joins the enum names, giving the path "UI/CanvasConfirmation".
        CanvasConfirmation canvas = ResourcesManager.Instance.Instantiate<CanvasConfirmation>(ResourcesCollection.UI,
                                                                            ResourcesUI.CanvasConfirmation);
        canvas.Initialize(description, yes, no);
    }
}
