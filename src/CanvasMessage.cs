/*
 * Runs the tavern recruit panel. Initialize binds the ad button to the tavern and the close button
 * to Close. AddUnit fills the first hidden slot with a hero and wires that slot to Buy. Buy checks
 * gold against the hero's cost, pays it, and passes the hero to OnBuy. SetSlotAvailable hides the
 * slot again so it can be reused. OnBuy and OnHide are set by the owner and must be set before a
 * purchase or a close.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tavern's recruit panel: one slot per hero on offer, an ad button and a close button.
/// </summary>
public class CanvasMessage : MonoBehaviour
{
    public enum MessageType { Buy }

    public MessageType Type;
    public TMP_Text TextTitle;
    public TMP_Text TextMessage;
    public TextMeshProUGUI TextAdReward;
    public Button ButtonAd;
    public GameObject ButtonClose;

    public Action<HeroInformation> OnBuy;
    public Action OnHide;

    public List<UnitInfosBuy> Slots = new List<UnitInfosBuy>();

    private CanvasTavern m_tavern;

    public void Initialize(CanvasTavern tavern)
    {
        m_tavern = tavern;
        ButtonAd.onClick.AddListener(tavern.OnClickAdvert);
        ButtonClose.GetComponent<Button>().onClick.AddListener(Close);
    }

    public UnitInfosBuy AddUnit(HeroInformation infos)
    {
        // Needs at least one inactive slot; with none, Find yields null and the next line throws.
        UnitInfosBuy slot = Slots.Find(s => !s.gameObject.activeSelf);
        slot.Infos = infos;
        TranslationBase.SetTextAlreadyTranslated(slot.TextName, HeroesTranslation.GetClassName(infos.ClassType));
        TranslationBase.SetTextAlreadyTranslated(slot.TextCost, infos.Cost.ToString());
        Button button = slot.GetComponent<Button>();
        // Removes listeners left from the slot's previous hero, so a reused slot buys only its
        // current hero.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => Buy(infos));
        slot.gameObject.SetActive(true);
        return slot;
    }

    private void Buy(HeroInformation infos)
    {
        // With too little gold nothing is spent and the tavern's gold display shakes instead.
        if (PlayerGameplay.Instance.Gold < infos.Cost)
        {
            m_tavern.ShakeGold();
            return;
        }
        PlayerGameplay.Instance.RemoveGold(infos.Cost);
        OnBuy(infos);
    }

    public void SetSlotAvailable(HeroInformation infos)
    {
        Slots.Find(s => s.Infos == infos).gameObject.SetActive(false);
    }

    public void Close()
    {
        // Hides the whole root canvas, not only this panel, then calls OnHide.
        transform.root.gameObject.SetActive(false);
        OnHide();
    }
}
