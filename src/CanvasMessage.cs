using System;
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

    private CanvasTavern m_tavern;

    public void Initialize(CanvasTavern tavern)
    {
        m_tavern = tavern;
    }

    public UnitInfosBuy AddUnit(HeroInformation infos)
    {
        throw new NotImplementedException();
    }

    public void SetSlotAvailable(HeroInformation infos)
    {
        throw new NotImplementedException();
    }

    public void Close()
    {
        throw new NotImplementedException();
    }
}
