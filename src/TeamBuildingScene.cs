/*
 * Drives the composition picking screen: Start fades in, sets up run effects, fills up to three
 * slots with random picks from the player's unlocked compositions (or the free ones) and spawns
 * the background. Picking a composition stores it and calls Play, which writes the world and run
 * effects into the current run save, sets up the heroes and loads the next scene. In hardcore mode
 * a fixed set of run effects is used and the world is random. Otherwise the run effect canvas may
 * appear first. Back handling goes through BackbtnManager, with ApplyBack registered on start and
 * popped in Play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.pelnerix.dts;
using Random = UnityEngine.Random;

/// <summary>
/// The scene used to choose compositions.
/// </summary>
public class TeamBuildingScene : MonoBehaviour
{
    public HeroInformations Informations;

    public CanvasRunEffectSelection CanvasRunEffectSelection;

    [Header("References")]
    public GameObject PrefabBuyHero;
    public GameObject ContentParent;

    [Header("View")]
    public GameObject TeamViewRoot;
    public Button StartButton;

    /// <summary>
    /// Exclusive upper bound for the integer Random.Range in Play, so hardcore worlds are 0 to 3.
    /// </summary>
    public const int WORLD_COUNT_HARDCORE = 4;

    public List<CompositionUI> Compositions;

    public CanvasGroup ArrowSelection;

    [Header("Choose")]
    [Space(5)]
    public GameObject ChoosePanel;
    public GameObject RandomPanel;

    public Transform CompositionParent;
    public CompositionUI CompositionPrefab;

    /// <summary>
    /// Ensures the full choose list is built only once, however often the mode is switched.
    /// </summary>
    private bool compAdded;

    private CompositionInformation m_composition;
    private RectTransform m_arrow;

    /// <summary>
    /// Run effect ids for this run; filled here in hardcore mode or replaced as a whole by
    /// SetRunEffects.
    /// </summary>
    private List<int> m_runEffects = new List<int>();

    /// <summary>
    /// Inits the run effects, the composition selection and the background.
    /// </summary>
    public void Start()
    {
        CanvasLoading.Instance.SetBlack();
        CanvasLoading.Instance.UnFade(0.2f);

        InitializeRunEffects();
        Initalize();
        SetBackGround();

        SoundsManager.PlayMusic(MusicListManager.Instance.MusicMenu,false, false, false);
    }

    /// <summary>
    /// Every branch registers ApplyBack; the run effect canvas opens first only when no adventure
    /// is active outside hardcore mode.
    /// </summary>
    private void InitializeRunEffects()
    {
        if (PlayerGameplay.Instance.IsHardCore)
        {
            BackbtnManager.Instance.RegisterBackAction(ApplyBack);
            m_runEffects.Add(13);
            m_runEffects.Add(14);
            m_runEffects.Add(5);
        }
        else
        {
            // Without a current adventure the player chooses run effects first.
            if (AdventureManager.Instance.CurrentAdventure == null)
            {
                BackbtnManager.Instance.RegisterBackAction(ApplyBack);
                CanvasRunEffectSelection.SetLinkedScene(this);
                CanvasRunEffectSelection.gameObject.SetActive(true);
                CanvasRunEffectSelection.Initialize();
            }
            else
            {
                BackbtnManager.Instance.RegisterBackAction(ApplyBack);
            }
        }
    }

    /// <summary>
    /// Inits the composition selection.
    /// </summary>
    public void Initalize()
    {
        List<CompositionInformation> compositionTempInfos = new List<CompositionInformation>();
        //Add unlocked compositions.
        foreach (int idUnlocked in PlayerGameplay.Instance.CompositionsUnlocked)
        {
            CompositionInformation compInfo = CompositionInformations.Instance.GetByID(idUnlocked);
            if(compInfo != null && !compInfo.Locked)
            {
                compositionTempInfos.Add(compInfo);
            }
        }
        //No composition unlocked,or wtf add all free compositions.
        if(compositionTempInfos.Count == 0)
        {
            foreach (CompositionInformation item in CompositionInformations.Instance.CompositionInfos)
            {
                if(item.Price == 0)
                {
                    compositionTempInfos.Add(item);
                }
            }
        }

        // Integer Random.Range excludes the maximum, so with 4 candidates the index is 0 to 3.
        // Removing each pick keeps the three slots distinct. The list must hold at least one entry
        // here.
        int index = Random.Range(0, compositionTempInfos.Count);
        Compositions[0].Initialize(CompositionSelected, compositionTempInfos[index]);
        compositionTempInfos.RemoveAt(index);
        if (compositionTempInfos.Count > 0)
        {
            index = Random.Range(0, compositionTempInfos.Count);
            Compositions[1].Initialize(CompositionSelected, compositionTempInfos[index]);
            compositionTempInfos.RemoveAt(index);
        }
        else
        {
            // With fewer candidates than slots, the unused slots are hidden.
            Compositions[1].gameObject.SetActive(false);
        }

        if (compositionTempInfos.Count > 0)
        {
            index = Random.Range(0, compositionTempInfos.Count);
            Compositions[2].Initialize(CompositionSelected, compositionTempInfos[index]);
            compositionTempInfos.RemoveAt(index);
        }
        else
        {
            Compositions[2].gameObject.SetActive(false);
        }

        // Heroes are reset so the team starts from the composition chosen here.
        PlayerGameplay.Instance.Heroes.Clear();
    }

    /// <summary>
    /// Inits the composition selection.
    /// </summary>
    public void InitalizeChoose()
    {
        // Unlike Initalize, there is no free-composition fallback, and each eligible composition
        // gets its own UI under CompositionParent.
        List<CompositionInformation> compositionTempInfos = new List<CompositionInformation>();
        //Add unlocked compositions.
        foreach (int idUnlocked in PlayerGameplay.Instance.CompositionsUnlocked)
        {
            CompositionInformation compInfo = CompositionInformations.Instance.GetByID(idUnlocked);
            if (compInfo != null && !compInfo.Locked)
            {
                compositionTempInfos.Add(compInfo);
            }
        }

        foreach (CompositionInformation compo in compositionTempInfos)
        {
            CompositionUI comp = Instantiate(CompositionPrefab, CompositionParent);
            comp.Initialize(CompositionSelected, compo);
        }
    }


    public void SetBackGround()
    {
        GameObject background = null;
        if(AdventureManager.Instance.CurrentAdventure != null)
        {
            // The background index is Worlds[0] * 2 - 2, so world 1 uses entry 0 and world 3 uses
            // entry 4.
            background = Resources.Load("Environments/" + AdventureManager.Instance.ChapterBackground[AdventureManager.Instance.CurrentAdventure.Worlds[0] * 2 - 2]) as GameObject;
        }
        else
        {
            background = Resources.Load("Environments/" + AdventureManager.Instance.ChapterBackground[0]) as GameObject;
        }
        
        background = Instantiate(background);
        background.transform.localScale = Vector3.one * 5;
    }

    /// <summary>
    /// Callback for when the player has selected a composition.
    /// </summary>
    private void CompositionSelected(CompositionInformation composition, Transform button)
    {
        m_composition = composition;
        // Selecting starts the run at once; the button transform is unused.
        Play();
    }

    /// <summary>
    /// In hardcore mode it appends the fixed effects and plays, an adventure whose Seed is -1 plays
    /// directly, and anything else opens the run effect canvas.
    /// </summary>
    public void ShowRunEffectSelection()
    {
        if (PlayerGameplay.Instance.IsHardCore)
        {
            m_runEffects.Add(13);
            m_runEffects.Add(14);
            m_runEffects.Add(5);
            Play();
        }
        else if(AdventureManager.Instance.CurrentAdventure != null && AdventureManager.Instance.CurrentAdventure.Seed == -1)
        {
            Play();
        }
        else
        {
            CanvasRunEffectSelection.SetLinkedScene(this);
            CanvasRunEffectSelection.gameObject.SetActive(true);
            CanvasRunEffectSelection.Initialize();
        }
    }

    /// <summary>
    /// Actually Play this run.
    /// </summary>
    public void Play()
    {
        if (SaveManager.Instance.CurrentRunSave == null)
        {
            SaveManager.Instance.CurrentRunSave = new RunSave();
        }

        if (PlayerGameplay.Instance.IsHardCore)
        {
            SaveManager.Instance.CurrentRunSave.WorldIndex = Random.Range(0, WORLD_COUNT_HARDCORE);
        }
        // Adds m_runEffects to the run save, which is created above if missing, after the hardcore
        // world roll.
        SaveManager.Instance.CurrentRunSave.RunEffectIndexes.Add(m_runEffects);

        PlayerGameplay.Instance.SetComposition(m_composition);
        PlayerGameplay.Instance.InitializeHeroes();

        // Removes the back action registered in InitializeRunEffects before the scene is left.
        BackbtnManager.Instance.DePopBackAction();

        if (AdventureManager.Instance.CurrentAdventure != null && AdventureManager.Instance.CurrentAdventure.Seed == -1)
        {
            GameTools.LoadScene("PrepareAdventure");
        }
        else
        {
            GameTools.LoadScene("TeamBuildingLeader");
        }
    }

    public void Back()
    {
        BackbtnManager.Instance.OnBack();
    }

    public void ApplyBack()
    {
        // Leaves the scene, clearing the hardcore flag, when in hardcore mode, when the canvas is
        // showing or when an adventure is active; otherwise the run effect canvas is shown again.
        if(PlayerGameplay.Instance.IsHardCore || CanvasRunEffectSelection.gameObject.activeSelf || AdventureManager.Instance.CurrentAdventure != null)
        {
            PlayerGameplay.Instance.IsHardCore = false;
            // Only a non-daily adventure with Seed -1 returns to adventure choice; every other
            // case goes to the main menu.
            if (AdventureManager.Instance.CurrentAdventure != null && AdventureManager.Instance.CurrentAdventure.Seed == -1 && !AdventureManager.Instance.CurrentAdventure.DailyChallenge)
            {
                GameTools.LoadScene("ChooseAdventure");
            }
            else
            {
                GameTools.LoadScene("MainMenu");
            }
        }
        else
        {
            CanvasRunEffectSelection.gameObject.SetActive(true);
        }
    }

    public void SetRunEffects(List<int> runEffects)
    {
        // Keeps the caller's list itself, not a copy, so later changes to it reach Play.
        m_runEffects = runEffects;
    }


    public void OnClickSwitchModeSelection()
    {
        // Switching to choose mode builds the list once; switching back rerolls the random slots
        // through Initalize.
        if (RandomPanel.activeSelf)
        {
            if (!compAdded)
            {
                compAdded = true;
                InitalizeChoose();
            }
            RandomPanel.SetActive(false);
            ChoosePanel.SetActive(true);
        }
        else
        {
            Initalize();
            RandomPanel.SetActive(true);
            ChoosePanel.SetActive(false);
        }
    }
}
