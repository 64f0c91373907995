/*
 * Runs the tavern stop between locations, where the player can rest their hero groups for gold,
 * recruit new heroes from a generated shop panel, or watch a rewarded ad for gold before
 * continuing. Initialize must be called first: it stores the history manager, lines up the heroes
 * for display and sets which buttons work. Recruiting builds the shop panel once and then reuses
 * it; its buy and hide callbacks return here to price replacement offers and re-check resting. In
 * the first adventure's tutorial, a hand pointer is moved from button to button and the other
 * buttons are dimmed, so the player goes recruit, then buy an archer, then close, then continue.
 * OnClickContinue sends the groups back to free board cases, saves, and destroys this canvas.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CanvasTavern : MonoBehaviour
{
    public TextMeshProUGUI TextTitle;
    public TextMeshProUGUI TextRecruit;
    public TextMeshProUGUI TextRest;
    public TextMeshProUGUI TextContinue;
    public TextMeshProUGUI TextAdReward;

    public GameObject TavernContent;

    public Button ButtonRest;
    public Button ButtonRecruit;
    public Button ButtonAd;
    public Button ButtonContinue;

    public GameObject PrefabFXRecruit;

    /// <summary>
    /// Set while the gold-text error animation runs, so repeated ShakeGold calls within 0.5 s start
    /// only one animation.
    /// </summary>
    private bool m_isShaking;

    private GameObject m_canvasRecruit;
    private GameHistoryManager m_historyManager;
    private CanvasMessage m_canvasMessage;
    /// <summary>
    /// Counts down the offers the recruit panel may still make; AddUnit and OnBuy both lower it.
    /// </summary>
    private int m_count;
    private bool m_hasHealed;
    private GameObject m_handTuto;
    private bool m_adWatched;
    private bool m_isTutorial;

    /// <summary>
    /// Offers currently on sale; AddUnit adds each one and OnBuy removes the bought one.
    /// </summary>
    private List<HeroInformation> m_infos = new List<HeroInformation>();
    /// <summary>
    /// Tutorial frontline markers, hidden while the tavern is open and shown again on continue.
    /// </summary>
    private List<GameObject> m_tutoFrontline = new List<GameObject>();

    public void Initialize(GameHistoryManager manager)
    {
        m_historyManager = manager;
        TranslationBase.SetText(TextTitle, "TAVERN_NAME", "");
        TranslationBase.SetText(TextRecruit, "TAVERN_RECRUIT", "");
        TranslationBase.SetText(TextRest, "TAVERN_REST", "");
        TranslationBase.SetText(TextContinue, "CONTINUE", "");

        SetHeroesDisplay();
        CheckHealAvailable();

        // A free heal runs after CheckHealAvailable and leaves Rest disabled, because Heal sets
        // m_hasHealed and turns the button off.
        if (MainGameplay.Instance.FreeTavernHeal)
        {
            Heal(true);
        }

        MainGameplayUI.Instance.SetIsMenu(true);
        MainGameplayUI.Instance.SetTeamActiveState(false);

        TranslationBase.SetTextAlreadyTranslated(TextAdReward, $"+{MainGameplay.Instance.Datas.GetGoldTavern()}");

        // The tutorial flow applies only when the current adventure's TutorialIndex is 1; without
        // a current adventure it is off.
        m_isTutorial = AdventureManager.Instance.CurrentAdventure != null && AdventureManager.Instance.CurrentAdventure.TutorialIndex == 1;

        if(m_isTutorial)
        {
            ButtonAd.gameObject.SetActive(false);
            // Up to three markers are collected; when fewer exist, Find returns null, and that
            // null is kept in the list and skipped everywhere.
            for (int i = 0; i < 3; i++)
            {
                m_tutoFrontline.Add(GameObject.Find("TutoFrontlineCase(Clone)"));
                if (m_tutoFrontline[i] != null)
                {
                    // Renaming the found clone takes it out of the next Find by the "(Clone)"
                    // name, so each pass picks up a different marker.
                    m_tutoFrontline[i].name = "TutoFrontLineCase_" + i.ToString();
                    m_tutoFrontline[i].SetActive(false);
                }
            }

            ButtonRest.interactable = false;
            ButtonAd.interactable = false;
            ButtonContinue.interactable = false;

            GraphicsTool.DarkenUI(ButtonAd.gameObject);
            GraphicsTool.DarkenUI(ButtonContinue.gameObject);
            GraphicsTool.DarkenUITextBlack(ButtonRest.gameObject);

            m_handTuto = ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.TutoHandUI);
            m_handTuto.transform.SetParent(ButtonRecruit.transform.parent, false);
            // The hand is first placed on the Recruit button in world space, then nudged by a
            // local offset of (15, -11).
            m_handTuto.transform.position = ButtonRecruit.transform.position;
            m_handTuto.transform.localPosition += new Vector3(15f, -11f, 0f);

            TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_TAVERN_1"), GuardExpression.Happy, false);
        }
    }

    /// <summary>
    /// Resting is blocked when NoHeal is set, gold is under 15, a heal was already taken or every
    /// group is at full life.
    /// </summary>
    public void CheckHealAvailable()
    {
        if (MainGameplay.Instance.NoHeal || PlayerGameplay.Instance.Gold < 15 || m_hasHealed || FullHealth())
        {
            ButtonRest.interactable = false;
            GraphicsTool.DarkenUITextBlack(ButtonRest.gameObject);
        }
        else
        {
            ButtonRest.interactable = true;
        }
    }

    internal bool FullHealth()
    {
        foreach (HeroGroupView group in MainGameplay.Instance.PlayerGroups)
        {
            if (!group.IsFullLife)
            {
                return false;
            }
        }

        return true;
    }

    public void OnClickContinue()
    {
        // The recruit panel only exists once Recruit has been opened, so a tavern left without
        // recruiting has nothing to close.
        if (m_canvasMessage != null)
        {
            m_canvasMessage.Close();
        }

        // Heroes are moved back onto the board before the menu state is cleared and the run is
        // saved, so the save follows the tavern's heals and recruits.
        SetHeroesInBoard();
        MainGameplayUI.Instance.SetIsMenu(false);

        MainGameplayUI.Instance.SetTeamActiveState(false);
        m_historyManager.SaveRunAndGlobal();
        MainGameplayUI.Instance.ClickNextLocation();
        foreach(GameObject tuto in m_tutoFrontline)
        {
            if(tuto != null)
            {
                tuto.SetActive(true);
            }
        }
        Destroy(gameObject);
    }

    public void OnClickRecruit()
    {
        // The hand still exists only on the tutorial's first Recruit click; removing it unlocks
        // the buttons Initialize dimmed.
        if (m_handTuto != null)
        {
            Destroy(m_handTuto);
            TutorialManager.HideTutoMessage();
            ButtonRest.interactable = true;
            ButtonAd.interactable = true;
            ButtonContinue.interactable = true;

            GraphicsTool.LightenUITextBlack(ButtonRest.gameObject);
            GraphicsTool.LightenUI(ButtonAd.gameObject);
            GraphicsTool.LightenUI(ButtonContinue.gameObject);
        }
        TavernContent.SetActive(false);

        // The panel is built on the first click only; later clicks show the same panel, with the
        // same offers and prices.
        if (m_canvasRecruit == null)
        {
            SetupRecruitPanel();
        }
        else
        {
            m_canvasRecruit.SetActive(true);
        }
    }

    public void Update()
    {
        // During the tutorial, any screen press closes the tutorial message unless that message is
        // waiting for its own input.
        if (m_isTutorial && InputsManager.Instance.InputScreen0.OnDown && !TutorialManager.IsWaitingMessage())
        {
            TutorialManager.HideTutoMessage();
        }
    }

    public void OnClickAdvert()
    {
        // Clicks during a UI animation are ignored.
        if (UIManager.Instance.IsPlayingAnimation())
        {
            return;
        }

        // Both ad buttons are hidden before the ad starts, so the reward cannot be requested
        // twice; AdFail shows them again.
        ButtonAd.gameObject.SetActive(false);

        if (m_canvasMessage != null)
        {
            m_canvasMessage.ButtonAd.gameObject.SetActive(false);
        }

        MyAdsManager.Instance.SetCallback(OnAdsResult);
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.VideoReward, "videoeverything");
    }

    private void AdFail()
    {
        ButtonAd.gameObject.SetActive(true);

        if (m_canvasMessage != null)
        {
            m_canvasMessage.ButtonAd.gameObject.SetActive(true);
        }

        MainMenuScene.ShowConfirmationPanel("AD_NOAD");
    }

    private void AdComplete()
    {
        PlayerGameplay.Instance.AddGold(MainGameplay.Instance.Datas.GetGoldTavern());
        m_adWatched = true;
        // Gold from the ad can bring the player up to the 15 needed to rest, so the Rest button is
        // re-checked.
        CheckHealAvailable();
    }

    public void OnClickHeal()
    {
        SoundsManager.PlayMusic(MusicListManager.Instance.MusicSleep, false, false, true);
        SoundsManager.PlaySound("event:/SFX/UI/SFX_UI_Item_buy_01", null);
        Heal(false);
    }

    public void Heal(bool bypassPayment)
    {
        if (!bypassPayment)
        {
            // The 15 gold taken here matches the minimum that CheckHealAvailable requires.
            PlayerGameplay.Instance.RemoveGold(15);
        }
        foreach (HeroGroupView group in MainGameplay.Instance.PlayerGroups)
        {
            group.Heal(40);
        }
        // Only one heal per tavern: m_hasHealed makes CheckHealAvailable keep Rest disabled from
        // now on.
        m_hasHealed = true;
        ButtonRest.interactable = false;
    }

    internal void SetHeroesDisplay()
    {
        int i = 0;
        foreach (HeroGroupView group in MainGameplay.Instance.PlayerGroups)
        {
            // Invocations are skipped and do not use up a display index; for groups [hero,
            // invocation, hero] the heroes go to HeroDisplay0 and HeroDisplay1.
            if (!group.IsInvocation)
            {
                Vector3 pos = MainGameplay.Instance.GetPosition("HeroDisplay" + i.ToString());
                group.transform.position = pos;
                group.Teleport(pos);
                group.UnitDisperse();
                i++;
            }
        }
    }

    internal void SetHeroesInBoard()
    {
        foreach (HeroGroupView group in MainGameplay.Instance.PlayerGroups)
        {
            // Every group, invocations included, takes the next free case that the board returns
            // at that moment.
            BoardCase targetCase = MainGameplay.Instance.Board.GetFreeCase();
            group.MoveFly(targetCase);
        }
    }

    protected void SetupRecruitPanel()
    {
        GameObject go = ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.CanvasRecruitTavern);
        m_canvasRecruit = go;
        // The panel's CanvasMessage receives the buy and hide callbacks, and its ad button, close
        // button and slots are used by the rest of this class.
        m_canvasMessage = go.GetComponentInChildren<CanvasMessage>();
        m_canvasMessage.Type = CanvasMessage.MessageType.Buy;
        m_canvasMessage.OnBuy = OnBuy;
        m_canvasMessage.OnHide = OnRecruitHide;
        m_canvasMessage.TextMessage.text = "Toute l'auberge est au fait de vos exploits.\n De nombreux aventuriers souhaitent rejoindre votre équipe";
        TranslationBase.SetText(m_canvasMessage.TextTitle as TextMeshProUGUI, "TAVERN_NAME", "");

        m_canvasMessage.Initialize(this);

        if (m_adWatched)
        {
            m_canvasMessage.ButtonAd.gameObject.SetActive(false);
        }

        // Random.Range with ints excludes the upper bound, so 4 to 6 offers are allowed over the
        // panel's life.
        m_count = Random.Range(4, 7);

        int numberMin = 2;
        List<HeroClass> classes = new List<HeroClass>();
        bool hasSupport = false;
        foreach (HeroClass heroClass in PlayerGameplay.Instance.Composition.Classes)
        {
            if (heroClass == HeroClass.Support)
            {
                hasSupport = true;
            }

            // Support is never offered, and classes that already reach HeroPerClassMax heroes are
            // left out.
            if (GameplayTools.GetHeroCount(heroClass) < MainGameplay.Instance.Datas.HeroPerClassMax && heroClass != HeroClass.Support)
            {
                classes.Add(heroClass);
            }
        }

        // When no class qualifies, the panel stays open with no offers.
        if (classes.Count == 0)
        {
            return;
        }

        // Without Support in the composition, 3 - numberMin = 1 random class is removed; for
        // example, [Warrior, Archer, Mage] becomes two classes.
        if (!hasSupport)
        {
            int x = 0;
            while (x < 3 - numberMin)
            {
                if (classes.Count != 0)
                {
                    int index = Random.Range(0, classes.Count);
                    classes.RemoveAt(index);
                }

                x++;
            }
        }

        List<UnitInfosBuy> unitBuys = new List<UnitInfosBuy>();

        if (!m_isTutorial)
        {
            foreach (HeroClass heroClass in classes)
            {
                unitBuys.Add(AddUnit(heroClass));
            }
        }
        else
        {
            // In the tutorial the only offer is an Archer and Close is locked until OnBuyTuto
            // unlocks it.
            m_canvasMessage.ButtonClose.GetComponent<Button>().interactable = false;
            unitBuys.Add(AddUnit(HeroClass.Archer));
        }

        if (m_isTutorial)
        {
            m_canvasMessage.TextAdReward.transform.parent.gameObject.SetActive(false);
            m_handTuto = ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.TutoHandUI);
            // The hand points at the cost text of that single offer.
            m_handTuto.transform.SetParent(unitBuys[0].TextCost.transform, false);
            m_handTuto.transform.localPosition = new Vector3(0f, -10f, 0f);
        }
    }

    protected void OnRecruitHide()
    {
        TavernContent.SetActive(true);
        CheckHealAvailable();

        if (m_isTutorial)
        {
            // After the tutorial purchase, the hand moves to Continue and every other tavern
            // button is locked and dimmed.
            m_handTuto.transform.SetParent(ButtonContinue.transform, false);
            m_handTuto.transform.localPosition = new Vector3(0f, -10f, 0f);

            ButtonRest.interactable = false;
            ButtonAd.interactable = false;
            ButtonRecruit.interactable = false;

            GraphicsTool.DarkenUI(ButtonAd.gameObject);
            GraphicsTool.DarkenUITextBlack(ButtonRecruit.gameObject);
            GraphicsTool.DarkenUITextBlack(ButtonRest.gameObject);
        }
    }

    protected void OnBuy(HeroInformation infos)
    {
        SoundsManager.PlaySound("event:/SFX/UI/SFX_UI_Item_buy_01", null);
        SoundsManager.PlaySound("event:/SFX/UI/SFX_UI_Inn_Hero_Recruit_apparition_01", null);
        // Removing the bought offer keeps m_infos in step with the offers still on sale.
        m_infos.Remove(infos);
        AchievementsManager.Instance.FailAchievement(AchievementType.DontRecruitHero);
        HeroView hero = MainGameplay.Instance.AddHeroTavern(infos);
        if (hero != null && hero.Destination != null)
        {
            GameObject particle = Instantiate(PrefabFXRecruit);
            particle.transform.position = hero.Destination.Value;
        }

        // The panel is told to make the bought offer's slot available again.
        m_canvasMessage.SetSlotAvailable(infos);

        if (m_handTuto != null)
        {
            // A hand still exists here only during the tutorial purchase.
            StartCoroutine(OnBuyTuto());
        }
        else if (m_count > 0)
        {
            // The replacement is of the same class and costs at least what was just paid. AddUnit
            // also lowers m_count, so each replacement takes two off it; with m_count 5 and three
            // initial offers (now 2), one purchase brings it to 0 and later purchases get no
            // replacement.
            AddUnit(infos.ClassType, infos.Cost);
            m_count--;
        }
    }

    IEnumerator OnBuyTuto()
    {
        CanvasTutoMessage tuto = TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_TAVERN_2"), GuardExpression.Pointing, true);
        GameObject go = ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.HighlightMedium);
        // Finds the archer group bought in the tutorial, so the highlight can be placed on its
        // screen position.
        HeroGroupView hero = MainGameplay.Instance.PlayerGroups.Find(g => g.ClassType == HeroClass.Archer);
        go.transform.SetParent(tuto.transform, false);
        go.transform.position = Camera.main.WorldToScreenPoint(hero.GetCenter());
        // Putting the highlight first draws it behind the tutorial message's other elements.
        go.transform.SetAsFirstSibling();

        // The close button is unlocked only after the player ends the tutorial message.
        yield return TutorialManager.WaitEndOfMessage();
        m_canvasMessage.ButtonClose.GetComponent<Button>().interactable = true;
        m_handTuto = ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.TutoHandUI);
        m_handTuto.transform.SetParent(m_canvasMessage.ButtonClose.transform, false);
        m_handTuto.transform.localPosition = new Vector3(0f, -10f, 0f);
    }

    private int GetLowestPrice()
    {
        // With no offers the result stays int.MaxValue.
        int lowest = int.MaxValue;

        foreach (HeroInformation infos in m_infos)
        {
            if (infos.Cost < lowest)
            {
                lowest = infos.Cost;
            }
        }

        return lowest;
    }

    protected UnitInfosBuy AddUnit(HeroClass heroClass, int minimumPrice = 1)
    {
        HeroInformation infos = HeroCreator.Instance.CreateUnit(heroClass);

        // The price tier depends on how many units the class's group already has; with no group
        // the count is 0 and the first tier is used.
        HeroGroupView heroGroup = MainGameplay.Instance.GetGroup(infos.ClassType);
        int unitCount = 0;
        if(heroGroup != null)
        {
            unitCount = heroGroup.UnitsCount;
        }

        // Price pour chaque recrutement d'un heros
        if (unitCount == 0)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero1;
        }
        else if (unitCount == 1)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero2;
        }
        else if (unitCount == 2)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero3;
        }
        else if (unitCount == 3)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero4;
        }
        else if (unitCount == 4)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero5;
        }
        else if (unitCount == 5)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero6;
        }
        else if (unitCount == 6)
        {
            infos.Cost = MainGameplay.Instance.Datas.PriceHero7;
        }

        // ChanceHigherPrice acts as a percentage: a roll of 0 to 99 below it multiplies the cost
        // by a float from 1.4 to 2.1.
        if (Random.Range(0, 100) < MainGameplay.Instance.Datas.ChanceHigherPrice)
        {
            infos.Cost = (int)(infos.Cost * Random.Range(1.4f, 2.1f));
        }

        // With ints the upper bound is excluded, so a variation v shifts the cost by -v to v-1.
        // Example: base 50, no high roll, +3 gives 53; modifier 1.2 gives 63; SalesValue 10
        // removes (int)(630)/100 = 6, leaving 57.
        infos.Cost += Random.Range(-MainGameplay.Instance.Datas.PriceRandomVariation, MainGameplay.Instance.Datas.PriceRandomVariation);
        infos.Cost = (int)(infos.Cost * HeroInformations.Instance.Heroes[heroClass].CostModifier);
        infos.Cost -= (int)(infos.Cost * MainGameplay.Instance.SalesValue) / 100;

        if (m_isTutorial)
        {
            // The tutorial price is halved after every other change.
            infos.Cost /= 2;
        }

        // The floor is applied last, so no offer costs less than minimumPrice (1 by default, or
        // the price just paid for a replacement).
        if (infos.Cost < minimumPrice)
        {
            infos.Cost = minimumPrice;
        }

        m_infos.Add(infos);

        UnitInfosBuy unitInfos = m_canvasMessage.AddUnit(infos);

        m_count--;
        return unitInfos;
    }

    public void ShakeGold()
    {
        if (m_isShaking)
        {
            return;
        }

        m_isShaking = true;
        // The gold text flashes through the shared error animation with a duration argument of 2,
        // while the lock resets after only 0.5 s.
        StartCoroutine(BaseGameEvent.TextErrorAnim(MainGameplayUI.Instance.TextGold, 2f, MainGameplayUI.Instance.TextGold.color));
        Invoke("ResetShakeGold", 0.5f);
    }

    protected void ResetShakeGold()
    {
        m_isShaking = false;
    }

    private void OnAdsResult(eMyAdsTypes adsTypes, bool ret)
    {
        // Only a successful VideoReward counts; any other type or result follows the failure path
        // and shows the ad buttons again.
        if (adsTypes == eMyAdsTypes.VideoReward && ret)
        {
            AdComplete();
            return;
        }

        AdFail();
    }
}
