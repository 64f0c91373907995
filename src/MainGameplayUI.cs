/*
 * A singleton gameplay HUD that drives the overlays around a run: the gold display, enemy life
 * bars, the inventory and item-found canvases, the pause menu, black-screen fades, victory
 * particles and floating combat text. Awake stores the instance, and both other objects and this
 * class's own methods reach it through Instance. Two flags track menu and pause state, and Pause
 * and ClickResume also set Time.timeScale. The ShowGo and ShowLittleVictory tweens ignore time
 * scale, so they still move while time is frozen. During fights gold can be shown as a faked
 * running total that snaps back to the player's real gold once the pending count reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainGameplayUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component has woken.
    /// </summary>
    public static MainGameplayUI Instance;

    public Canvas Canvas;
    public EnemyLifebar EnemyLifebar;
    /// <summary>
    /// Per-enemy bars used for groups. They share one parent object, which SetLifeBars and
    /// HideLifeBars toggle through element 0, so the array must not be empty.
    /// </summary>
    public EnemyLifebar[] EnemyLifebars;
    public GameObject ChooseDestinationParent;
    public GameObject ParentLifeBars;
    public Transform[] MapPositions;
    public TMP_Text TextEnemyName;

    public TextMeshProUGUI TextGold;
    public GameObject ButtonGo;
    public GameObject PanelNormal;

    public GameObject PanelLittleVictory;
    public TMP_Text TextGoldWon;
    public Transform TransformGoldImage;

    public TMP_Text TextTimer;
    public TMP_Text TextCurrentLevel;
    public GameObject PauseMenu;

    public CanvasItemFound CanvasItemFound;
    public CanvasInventory CanvasInventory;

    public GameObject NextWorld;
    public TextMeshProUGUI TextWorld;
    public CanvasGameOver CanvasGameOver;

    public GameObject PrefabDebugText;

    public GameObject[] PrefabVictoryParticles;

    public Image BlackScreen;
    public Image OverflowBackground;

    /// <summary>
    /// When false, CloseInventory does nothing and both inventory canvases stay open.
    /// </summary>
    public bool CanCloseItemFound = true;

    /// <summary>
    /// This class only ever sets this to true, in ForceNextItemFound, before it tries to close.
    /// </summary>
    public bool ForceNextItem = false;

    public SpecialEventUI BenedictionUI;
    public SpecialEventUI MaledictionUI;

    public Button ButtonTeam;

    private bool m_isInMenu = false;
    private bool m_pause = false;

    /// <summary>
    /// Running gold total shown during a fight; SetFakeGoldAmount seeds it and each FakeUpdateGold
    /// call advances it.
    /// </summary>
    private int m_fakedAmount = 0;
    /// <summary>
    /// Number of FakeUpdateGold calls still expected; when it reaches zero the real gold is shown
    /// again.
    /// </summary>
    private int m_fakedCount = 0;

    /// <summary>
    /// Optional hook that runs each time ClickNextLocation is called, until SetOnNextLocation
    /// replaces it or ClearOnNextLocation removes it.
    /// </summary>
    private Action m_onNextLocation;

    public bool IsPaused
    {
        get
        {
            return m_pause;
        }
    }

    public bool IsInMenu
    {
        get
        {
            return m_isInMenu;
        }
    }

    /// <summary>
    /// Keeps the button's look matched to its interactable state: enabled means lightened, disabled
    /// means darkened.
    /// </summary>
    public void SetTeamActiveState(bool state)
    {
        ButtonTeam.interactable = state;

        if (state)
        {
            GraphicsTool.LightenUI(ButtonTeam.gameObject);
        }
        else
        {
            GraphicsTool.DarkenUI(ButtonTeam.gameObject);
        }
    }

    private void Awake()
    {
        // Set in Awake so that Start methods, including this class's own, can already use
        // Instance.
        Instance = this;
        TextTimer.enabled = false;
        PanelNormal.SetActive(true);
    }

    void Start()
    {
        EnemyLifebar.Hide();
        UpdateGold();
    }

    public void ShowGo()
    {
        // The Go button is held back while the victory panel is showing.
        if (PanelLittleVictory.activeSelf)
        {
            return;
        }

        MainGameplayUI.Instance.ButtonGo.SetActive(true);
        // Saves the resting height, moves the button to local Y 120 and tweens it back over 0.2 s,
        // so it drops in from above; a resting Y of -200, for example, animates from 120 down to
        // -200.
        float y = MainGameplayUI.Instance.ButtonGo.transform.localPosition.y;
        MainGameplayUI.Instance.ButtonGo.transform.SetLocalY(120);
        LeanTween.moveLocalY(MainGameplayUI.Instance.ButtonGo.gameObject, y, 0.2f).setEaseOutCubic().setIgnoreTimeScale(true);
    }

    public void ShowLittleVictory()
    {
        PanelLittleVictory.SetActive(true);
        float y = PanelLittleVictory.transform.localPosition.y;
        // The same drop-in as the Go button, starting at 180 and lasting 0.8 s, with the particle
        // burst starting alongside it.
        PanelLittleVictory.transform.SetLocalY(180);
        LeanTween.moveLocalY(PanelLittleVictory, y, 0.8f).setEaseOutCubic().setIgnoreTimeScale(true);

        this.StartCoroutine(this.VictoryParticlesAnimation());
    }

    public IEnumerator GoldAnim(int moneyWon, float delay, bool gain)
    {
        // WaitForSeconds uses scaled time, so this delay stalls while timeScale is 0.
        yield return new WaitForSeconds(delay);
        // Runs the coin animation from the gold-won text to the gold counter and passes moneyWon
        // and gain through.
        yield return GameTools.PiecesAnimation(this.TextGold.transform, this.TextGoldWon.transform.position, this.TextGold.transform.position, new Vector3(0.5f, -1f), moneyWon, gain);
    }

    public void OpenInventory()
    {
        //Reopen the item placement page
        if (CanvasInventory.gameObject.activeSelf)
        {
            // When the inventory is already open, this button acts as a close request and goes
            // through the check for an unplaced item.
            CheckItemPlaced();
        }
        else
        {
            CanvasInventory.gameObject.SetActive(true);
            CanvasInventory.Initialize();
        }
    }

    public void CloseInventory()
    {
        // When closing is blocked, the canvases and the menu flag are left as they are.
        if (CanCloseItemFound)
        {
            CanvasItemFound.gameObject.SetActive(false);
            CanvasInventory.gameObject.SetActive(false);
            MainGameplayUI.Instance.SetIsMenu(false);
        }
    }

    public void CheckItemPlaced()
    {
        //Do not allow to close if there was an item and it was not placed
        if (CanvasItemFound.gameObject.activeSelf && CanvasItemFound.ItemSlot.HasItem())
        {
            // Only the Yes choice gets an action, so the close happens only through it.
            ShowConfirmationPanel("POPUP_LOSE_ITEM_FOUND",
                                  ForceNextItemFound);
        }
        else
        {
            ForceNextItemFound();
        }
    }

    void ForceNextItemFound()
    {
        // The close that follows still depends on CanCloseItemFound.
        ForceNextItem = true;
        CloseInventory();
    }

    public void UpdateGold()
    {
        TextGold.text = PlayerGameplay.Instance.Gold.ToString();
    }

    //Used to fake animate the number changes when a fight happens, so we match the visual instead of feeling abrupt
    public void FakeUpdateGold(int amount)
    {
        // Example: seeded with 100 and a count of 2, calls of +10 and +15 show 110 and then 125,
        // but the second call takes the count to 0, and 125 is replaced by the real PlayerGameplay
        // gold.
        m_fakedAmount += amount;
        TextGold.text = m_fakedAmount.ToString();

        m_fakedCount--;

        if (m_fakedCount <= 0)
        {
            // Clamping keeps extra calls from driving the count negative, so every later call also
            // shows the real gold at once.
            m_fakedCount = 0;
            TextGold.text = PlayerGameplay.Instance.Gold.ToString();
        }
    }

    public void SetFakeGoldAmount(int amount)
    {
        // Call this before the FakeUpdateGold calls so the running total starts from a known
        // value.
        m_fakedAmount = amount;
    }

    public void AddFakedCount(int amount)
    {
        // Counts add up, so several pending animations can each register their expected number of
        // updates.
        m_fakedCount += amount;
    }

    public void ClickNextLocation()
    {
        if (m_onNextLocation != null)
        {
            // The hook runs before the inventory closes and the map appears.
            m_onNextLocation();
        }

        // This close is still subject to CanCloseItemFound.
        CloseInventory();
        MainGameplay.Instance.GameHistory.ShowMap();
        SoundsManager.PlayMusic(MusicListManager.Instance.MusicMap);
    }

    public void CloseCanvasItemFound()
    {
        // Unlike CloseInventory, this ignores CanCloseItemFound and also restores the normal
        // panel.
        MainGameplayUI.Instance.SetIsMenu(false);
        CanvasInventory.gameObject.SetActive(false);
        MainGameplayUI.Instance.PanelNormal.SetActive(true);
        MainGameplayUI.Instance.CanvasItemFound.gameObject.SetActive(false);
    }

    public void ShowCanvasItemFound(HeroItem item)
    {
        MainGameplayUI.Instance.CanvasItemFound.gameObject.SetActive(true);
        CanvasInventory.gameObject.SetActive(true);
        // The inventory opens without its artifact title, the menu flag is set, and only then is
        // the item-found canvas filled with the item.
        CanvasInventory.Initialize(removeArtifactTitle: true);
        MainGameplayUI.Instance.SetIsMenu(true);
        MainGameplayUI.Instance.CanvasItemFound.Initialize(item);
    }

    public void ShowConfirmationPanel(string description,
                                      UnityAction actionYes = null,
                                      UnityAction actionNo = null)
    {
        // Each call creates a new confirmation canvas from resources.
        CanvasConfirmation canvas = ResourcesManager.Instance.Instantiate<CanvasConfirmation>(ResourcesCollection.UI,
                                                                            ResourcesUI.CanvasConfirmation);
        canvas.Initialize(description, actionYes, actionNo);
    }

    public void ShowSpecialEffectUI()
    {
        EventSpecialEffect eventSpecialEffect = MainGameplay.Instance.GetEventSpecialEffect();

        // The log runs before the null check, so a null effect is logged too.
        Debug.Log(eventSpecialEffect);

        if (eventSpecialEffect == null)
        {
            return;
        }

        if (eventSpecialEffect.IsBenediction())
        {
            // Benedictions and maledictions use separate widgets, and each gets the remaining
            // fight count and the effect type cast to int.
            StartCoroutine(BenedictionUI.Show(eventSpecialEffect.RemainingFight, (int)eventSpecialEffect.Type));
        }
        else
        {
            StartCoroutine(MaledictionUI.Show(eventSpecialEffect.RemainingFight, (int)eventSpecialEffect.Type));
        }
    }

    public bool CanvasItemFoundVisible()
    {
        return this.CanvasItemFound.gameObject.activeSelf;
    }

    public void AddTextFeedback(Vector3 position, string text, Color color, Vector3 scale, bool player = true, float horizontalOffset = 0.15f)
    {
        TextFeedback feedback = ResourcesManager.Instance.Instantiate<TextFeedback>(ResourcesCollection.Fight,
                                                                                    ResourcesFight.TextFeedback);
        feedback.transform.position = position;
        feedback.Text.text = text;
        feedback.Text.color = color;
        // Player text rises gently, while monster text swells in size according to its number.
        if (player)
        {
            StartCoroutine(FeedBackMovementPlayer(feedback.gameObject,
                                                  feedback.Text,
                                                  position,
                                                  horizontalOffset));
        }
        else
        {
            StartCoroutine(FeedBackMovementMonster(feedback.gameObject,
                                                  feedback.Text,
                                                  position,
                                                  horizontalOffset));
        }
    }

    IEnumerator FeedBackMovementPlayer(GameObject feedback, TextMeshPro text, Vector3 position, float xOffset)
    {
        // The offset has a random size between xOffset-0.1 and xOffset and a random sign, so with
        // the default 0.15 the text drifts 0.05 to 0.15 units left or right.
        xOffset = UnityEngine.Random.Range(xOffset - 0.1f, xOffset) * Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));

        // The text rises 0.25 over 0.5 s while drifting sideways over 1 s. It then falls to 0.1
        // below its start, shrinks to 0.2 and fades out over the next 0.5 s.
        LeanTween.moveY(feedback, position.y + 0.25f, 0.5f)
            .setEaseOutSine();
        LeanTween.moveX(feedback, position.x + xOffset, 1f)
            .setEaseOutSine();

        yield return new WaitForSeconds(0.5f);

        LeanTween.moveY(feedback, position.y - 0.1f, 0.5f)
        .setEaseInSine();
        LeanTween.scale(feedback, new Vector3(0.2f, 0.2f, 0.2f), 0.5f).setEaseInSine();
        // Tweens only the alpha from 1 to 0 and keeps the current RGB.
        LeanTween.value(text.gameObject, (float value) =>
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, value);
        }, 1, 0, 0.5f).setEaseInSine();
    }

    IEnumerator FeedBackMovementMonster(GameObject feedback, TextMeshPro text, Vector3 position, float xOffset)
    {
        xOffset = UnityEngine.Random.Range(xOffset - 0.1f, xOffset) * Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));

        int result = 0;
        Vector3 targetScale = new Vector3(1.1f, 1.1f, 1.1f);
        // Numeric text grows with its absolute value as 1 + |n|/1000, clamped to 1..2, so -250
        // gives 1.25 and 5000 is capped at 2. Non-numeric text uses 1.1.
        if (int.TryParse(text.text, out result))
        {
            result = Math.Abs(result);
            float scaleFactor = 1 + result/1000f;
            scaleFactor = Mathf.Clamp(scaleFactor, 1f, 2f);
            targetScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
        }

        LeanTween.moveY(feedback, position.y + 0.25f, 0.3f)
            .setEaseOutSine();
        LeanTween.moveX(feedback, position.x + xOffset, 0.8f)
            .setEaseOutSine();
        LeanTween.scale(feedback, targetScale, 0.3f).setEaseOutSine();

        // The rise phase is shorter than the player's (0.3 s) and is followed by the same fall and
        // fade.
        yield return new WaitForSeconds(0.3f);

        LeanTween.moveY(feedback, position.y - 0.1f, 0.5f)
        .setEaseInSine();
        LeanTween.scale(feedback, new Vector3(0.2f, 0.2f, 0.2f), 0.5f).setEaseInSine();
        LeanTween.value(text.gameObject, (float value) =>
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, value);
        }, 1, 0, 0.5f).setEaseInSine();
    }

    public void FadeToBlack(float time = 2)
    {
        BlackScreen.gameObject.SetActive(true);

        // The overlay starts fully transparent and reaches opaque after time seconds. It stays
        // active until HideBlackScreen turns it off.
        BlackScreen.color = new Color(0, 0, 0, 0);

        LeanTween.alpha(BlackScreen.rectTransform, 1f, time);

    }

    public void FadeToGame(float time = 2)
    {
        StartCoroutine(HideBlackScreen(time));
    }

    public IEnumerator VictoryParticlesAnimation()
    {
        // Spawns 25 random particle prefabs 0.05 s apart, about 1.25 s in total. Each one is aimed
        // within 0.3 rad of straight down, with speed 10 to 59, and starts at a random x from -90
        // to 89 at local y 120 on the canvas.
        for (int i = 0; i < 25; i++)
        {
            int index = UnityEngine.Random.Range(0, PrefabVictoryParticles.Length);
            float randomAngle = UnityEngine.Random.Range(-0.3f, 0.3f) - Mathf.PI / 2;
            var part = Instantiate(PrefabVictoryParticles[index]);
            part.GetComponent<VictoryParticle>().Speed = UnityEngine.Random.Range(10, 60);
            part.GetComponent<VictoryParticle>().Direction = new Vector3(Mathf.Cos(randomAngle),
                                                                         Mathf.Sin(randomAngle),
                                                                         0);
            part.transform.SetParent(Canvas.transform, false);
            part.transform.localPosition = new Vector3(UnityEngine.Random.Range(-90, 90), 120, 0);
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator HideBlackScreen(float time)
    {
        // Snaps to opaque first, so the fade works even if no FadeToBlack came before it.
        BlackScreen.color = new Color(0, 0, 0, 1);

        LeanTween.alpha(BlackScreen.rectTransform, 0, time);

        // The overlay is turned off only after the full fade; since this wait uses scaled time, it
        // does not finish while timeScale is 0.
        yield return new WaitForSeconds(time);

        BlackScreen.gameObject.SetActive(false);
    }

    internal void SetLifeBars(List<EnemyView> enemies)
    {
        // A single enemy uses the lone bar and hides the group. Otherwise bars 0 to Count-1 are
        // enabled, which requires Count to be no larger than EnemyLifebars.Length. Bars past Count
        // keep whatever state they had.
        if (enemies.Count == 1)
        {
            EnemyLifebar.gameObject.SetActive(true);
            EnemyLifebars[0].gameObject.transform.parent.gameObject.SetActive(false);
            EnemyLifebar.Initialize(enemies[0]);
        }
        else
        {
            EnemyLifebar.gameObject.SetActive(false);
            EnemyLifebars[0].gameObject.transform.parent.gameObject.SetActive(true);
            for (int i = 0; i < enemies.Count; i++)
            {
                MainGameplayUI.Instance.EnemyLifebars[i].gameObject.SetActive(true);
                EnemyLifebars[i].Initialize(enemies[i]);
                EnemyLifebars[i].MovingLifeBar = true;
            }
        }
    }

    internal void HideLifeBars()
    {
        MainGameplayUI.Instance.EnemyLifebar.gameObject.SetActive(false);
        MainGameplayUI.Instance.EnemyLifebars[0].gameObject.transform.parent.gameObject.SetActive(false);
    }

    internal void HideLifeBar(int index)
    {
        // Hides one group bar and leaves the group parent showing.
        MainGameplayUI.Instance.EnemyLifebars[index].gameObject.SetActive(false);
    }

    public Vector3 GetScreenPosition(Vector3 position)
    {
        float w = Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        float h = Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.y;

        // The world point is projected to screen pixels, turned into a 0..1 fraction of the
        // screen, then scaled to canvas units centred on the middle. On a 1920x1080 canvas, for
        // example, the screen centre maps to (0,0) and the right edge to x 960.
        float ratiox = Camera.main.WorldToScreenPoint(position).x / Screen.width;
        float ratioy = Camera.main.WorldToScreenPoint(position).y / Screen.height;
        return new Vector3((w * ratiox) - w / 2, (ratioy * h) - h / 2);
    }

    public void SetIsMenu(bool value)
    {
        m_isInMenu = value;
    }

    public void OnPressBackAndroid()
    {
        // Back toggles between pausing and resuming.
        if (m_pause)
        {
            ClickResume();
        }
        else
        {
            Pause();
        }
    }

    public void Pause()
    {
        m_isInMenu = true;
        m_pause = true;
        // Freezing scaled time stops scaled-time waits and tweens that do not ignore time scale;
        // ClickResume undoes each step of this method.
        Time.timeScale = 0;
        PauseMenu.SetActive(true);
        AchievementsManager.Instance.ProgressTracker.PauseAllTimers();
    }

    public void ClickResume()
    {
        PauseMenu.SetActive(false);
        m_isInMenu = false;
        m_pause = false;
        Time.timeScale = 1;
        AchievementsManager.Instance.ProgressTracker.ResumeAllTimers();
    }

    public void ClickQuit()
    {
        PauseMenu.SetActive(false);
        m_isInMenu = false;
        m_pause = false;
        // Time is restored before the run ends. A game over follows if the destination chooser is
        // showing; otherwise every player group is killed.
        Time.timeScale = 1;

        if (AchievementsManager.Instance != null)
        {
            AchievementsManager.Instance.ProgressTracker.SaveAchievements();
        }

        AnalyticsTool.LevelQuit();

        if (ChooseDestinationParent.activeSelf)
        {
            MainGameplay.Instance.GameOver();
        }
        else
        {
            foreach (HeroGroupView hgv in MainGameplay.Instance.PlayerGroups)
            {
                hgv.ForceKill();
            }
        }
    }

    public void SetOnNextLocation(Action action)
    {
        // Replaces any earlier hook.
        m_onNextLocation = action;
    }

    public void ClearOnNextLocation()
    {
        m_onNextLocation = null;
    }

    void Update()
    {
        // Escape, which is also the Android back button, acts here only when BackbtnManager
        // reports IsBackEmpty.
        if (Input.GetKeyDown(KeyCode.Escape) && BackbtnManager.Instance.IsBackEmpty)
        {
            OnPressBackAndroid();
        }
    }
}
