/*
 * Shows a newly obtained leader. Initialize fills the info panel from the leader and its rarity,
 * then starts LootBoxAnimation, which reveals the rarity text, plays the new-leader music and
 * fades in the leader, its info and the continue prompt in timed steps. A screen press during the
 * animation calls Skip, which stops it and sets the same end state at once. Both paths start
 * SparkleAnim and, for a duplicate, show a panel with the XP it yields. Close destroys the whole
 * canvas.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderLootCanvas : MonoBehaviour
{
    public GameObject LeaderInfoPanel, Root, RareSpell, LootEffect;
    public GameObject[] TrumpetsParents;
    public TextMeshProUGUI TextLife, TextAttack, TextClass, TextName, RareSpellName, RareSpellDescription, TextRarity;

    /// <summary>
    /// Indexed by the rarity cast to int, so each array needs an entry for every rarity value that
    /// can occur.
    /// </summary>
    public Sprite[] RaritySpritesFlag, RaritySpritesFrame, RaritySpritesTrumpet, RaritySpritesSocle;
    public CanvasGroup TextRarityAlpha;
    public Image ImageFlag, ImageFlagClass, ImageLeaderLoot, ImageLeader, BackgroundFrame, Socle;
    public SpriteAnimation ImageLeaderAnim, LeaderAnim;
    public Color[] RarityColors;

    [Header("Anim")]
    [Space(5f)]
    public CanvasGroup GroupLeader;

    public CanvasGroup GroupLeaderInfo, GroupeContinue;
    public Transform ParticlesShine;

    /// <summary>
    /// Set by Initialize; a duplicate leader brings up the XP confirmation panel at the end.
    /// </summary>
    private bool m_isDuplicate;
    /// <summary>
    /// True while the reveal runs, so a press then calls Skip; both the end of the routine and Skip
    /// clear it.
    /// </summary>
    private bool m_canSkip;
    /// <summary>
    /// Keeps Skip from playing the new-leader music again once the routine has started it.
    /// </summary>
    private bool m_TrumpetWerePlayed;

    private LeaderRarity m_rarity;

    private LeaderInstance m_leader;
    /// <summary>
    /// Stored so Skip can stop the reveal.
    /// </summary>
    private Coroutine m_leaderRoutine;

    public void Initialize(LeaderInstance leader, bool duplicate)
    {
        m_isDuplicate = duplicate;
        m_leader = leader;
        m_rarity = LeaderInformations.Instance.GetRarity(leader);

        GameTools.SetLeaderImage(ImageLeaderLoot, leader);

        LeaderAnim.Sprites = HeroInformations.Instance.GetIdleSprite(leader.HeroClass).ToArray();
        LeaderAnim.enabled = true;

        SetLeaderInfo(leader);

        m_leaderRoutine = StartCoroutine(LootBoxAnimation(leader));
    }

    private void SetLeaderInfo(LeaderInstance leader)
    {
        ImageFlag.sprite = RaritySpritesFlag[(int)m_rarity];
        TranslationBase.SetTextAlreadyTranslated(TextLife, leader.LifeMax.ToString());
        TranslationBase.SetTextAlreadyTranslated(TextAttack, leader.Attack.ToString());
        TranslationBase.SetTextAlreadyTranslated(TextClass, HeroesTranslation.GetClassName(leader.HeroClass));
        TranslationBase.SetTextAlreadyTranslated(TextName, leader.Name);
        TranslationBase.SetTextAlreadyTranslated(RareSpellDescription, HeroesTranslation.GetLeaderSpellDesc(leader.HeroClass, leader.LeaderCapacity));
        TranslationBase.SetTextAlreadyTranslated(RareSpellName, HeroesTranslation.GetLeaderSpellName(leader.HeroClass, leader.LeaderCapacity));
        Socle.sprite = RaritySpritesSocle[(int)m_rarity];
        BackgroundFrame.sprite = RaritySpritesFrame[(int)m_rarity];

        ImageFlagClass.sprite = MainMenuScene.Instance.Datas.GetClassIcon(leader.HeroClass);

        // Only the trumpet group matching the rarity stays active; rarity index 2, for example,
        // enables the third parent and hides the others.
        for (int i = 0; i < TrumpetsParents.Length; i++)
        {
            TrumpetsParents[i].SetActive(i == (int)m_rarity);
        }

        GameTools.SetLeaderImage(ImageLeader, leader);
        ImageLeaderAnim.Sprites = HeroInformations.Instance.GetIdleSprite(leader.HeroClass).ToArray();
    }

    private IEnumerator LootBoxAnimation(LeaderInstance leader)
    {
        m_canSkip = true;
        m_TrumpetWerePlayed = false;

        TextRarity.color = RarityColors[(int)m_rarity];
        // Builds the rarity key from the enum number, so index 1 gives CLASS_RARITY_1.
        TranslationBase.SetText(TextRarity, string.Format("CLASS_RARITY_{0}", (int)m_rarity));

        // Timeline: a 0.7 s wait, then the rarity text scales in, holds for 1.5 s and fades over
        // 0.2 s before the leader appears.
        LeaderInfoPanel.SetActive(false);
        yield return new WaitForSeconds(0.7f);

        LeanTween.scale(TextRarity.gameObject, Vector3.one, 0.3f).setEaseInCirc();

        yield return new WaitForSeconds(1.5f);

        LeanTween.alphaCanvas(TextRarityAlpha, 0, 0.2f);
        yield return new WaitForSeconds(0.3f);

        LeaderInfoPanel.SetActive(true);
        m_TrumpetWerePlayed = true;
        SoundsManager.PlayMusic(MusicListManager.Instance.MusicNewLeader, false, false);
        Root.SetActive(true);

        // The groups start hidden so the tweens below fade them in.
        GroupLeader.alpha = 0;
        GroupLeaderInfo.alpha = 0;
        GroupeContinue.alpha = 0;

        StartCoroutine(SparkleAnim());

        ImageLeaderLoot.CrossFadeAlpha(0f, 0.2f, false);

        LeanTween.alphaCanvas(GroupLeader, 1f, 0.2f).setEaseOutSine();
        // Starts at double size and shrinks to normal while fading in over 0.2 s.
        GroupLeader.transform.localScale = new Vector3(2f, 2f, 2f);
        LeanTween.scale(GroupLeader.gameObject, Vector3.one, 0.2f).setEaseInSine();

        yield return new WaitForSeconds(0.4f);

        LeanTween.alphaCanvas(GroupLeaderInfo, 1f, 0.3f);

        float target = GroupLeaderInfo.transform.localPosition.y;

        // A zero-length tween snaps the info 10 units up, then it eases back to its original y
        // over 0.4 s.
        LeanTween.moveLocalY(GroupLeaderInfo.gameObject, target + 10, 0);
        LeanTween.moveLocalY(GroupLeaderInfo.gameObject, target, 0.4f).setEaseOutSine();

        yield return new WaitForSeconds(0.4f);

        LeanTween.alphaCanvas(GroupeContinue, 1f, 0.25f).setEaseOutSine();
        // The reveal is complete, so further presses no longer skip.
        m_canSkip = false;

        if (m_isDuplicate)
        {
            MainMenuScene.ShowConfirmationPanel(string.Format(TranslationBase.Instance.GetTranslationFor(
                "LEADER_DELETE"), GetLeaderDuplicateXP(leader)));
        }
    }

    private IEnumerator SparkleAnim()
    {
        // Drifts the particles 200 units down over 20 seconds while they fade.
        LeanTween.moveLocalY(ParticlesShine.gameObject, ParticlesShine.localPosition.y - 200, 20);
        List<Image> imagesToFade = new List<Image>();

        // Collects one child image per frame, then fades them out in random order, one every 0.1
        // s, removing each so none fades twice.
        for (int i = 0; i < ParticlesShine.childCount; i++)
        {
            imagesToFade.Add(ParticlesShine.GetChild(i).GetComponent<Image>());
            yield return new WaitForEndOfFrame();
        }

        while (imagesToFade.Count > 0)
        {
            int index = Random.Range(0, imagesToFade.Count);
            imagesToFade[index].CrossFadeAlpha(0f, 0.5f, false);
            imagesToFade.RemoveAt(index);

            yield return new WaitForSeconds(0.1f);
        }
    }

    private int GetLeaderDuplicateXP(LeaderInstance leader)
    {
        int ret = 0;
        // Uses the rarity from the leader data, not m_rarity; rarities other than the three listed
        // give 0 XP.
        LeaderData leaderData = LeaderInformations.Instance.GetLeaderFromType(leader.LeaderType);
        if (leaderData.Rarity == LeaderRarity.Rarity1)
        {
            ret += MainMenuScene.Instance.Datas.LeaderRemovedXPGivenBronze;
        }
        else if (leaderData.Rarity == LeaderRarity.Rarity2)
        {
            ret += MainMenuScene.Instance.Datas.LeaderRemovedXPGivenSilver;
        }
        else if (leaderData.Rarity == LeaderRarity.Rarity3)
        {
            ret += MainMenuScene.Instance.Datas.LeaderRemovedXPGivenGold;
        }
        return ret;
    }

    private void Update()
    {
        if (m_canSkip && InputsManager.Instance.InputScreen0.OnDown)
        {
            Skip();
        }
    }

    private void Skip()
    {
        if (m_leaderRoutine != null)
        {
            // Only the reveal routine is stopped; the final state is then applied directly.
            StopCoroutine(m_leaderRoutine);
        }

        LeaderAnim.enabled = true;
        LeaderInfoPanel.SetActive(true);
        LootEffect.SetActive(false);
        ImageLeaderLoot.gameObject.SetActive(false);
        TextRarity.gameObject.SetActive(false);
        Root.SetActive(true);
        GroupLeader.alpha = 1f;
        GroupLeaderInfo.alpha = 1f;
        GroupeContinue.alpha = 1f;
        // Plays the music only if the routine had not reached that point.
        if (!m_TrumpetWerePlayed)
        {
            m_TrumpetWerePlayed = true;
            SoundsManager.PlayMusic(MusicListManager.Instance.MusicNewLeader, false);
        }
        StartCoroutine(SparkleAnim());

        if (m_isDuplicate)
        {
            MainMenuScene.ShowConfirmationPanel(string.Format(TranslationBase.Instance.GetTranslationFor(
                "LEADER_DELETE"), GetLeaderDuplicateXP(m_leader)));
        }
        // Cleared last so a second press does nothing.
        m_canSkip = false;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
