/*
 * Shows one composition's gem price and buys it on click. Initialize rebinds the button to
 * ClickBuy and writes the price. A purchase deducts gems, records the composition ID as unlocked,
 * saves the global state, disables the button, and then reports to the callback.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One composition in the team shop with its price and buy button.
/// </summary>
public class CompositionBuyUI : MonoBehaviour
{
    public Button ButtonBuy;
    public TextMeshProUGUI TextPrice;

    private Action<CompositionInformation, Transform> m_onBuy;
    private CompositionInformation m_info;

    public void Initialize(Action<CompositionInformation, Transform> onBuy, CompositionInformation info)
    {
        m_onBuy = onBuy;
        m_info = info;
        TranslationBase.SetTextAlreadyTranslated(TextPrice, info.Price.ToString());
        ButtonBuy.onClick.RemoveAllListeners();
        ButtonBuy.onClick.AddListener(ClickBuy);
    }

    public void SetBought()
    {
        ButtonBuy.interactable = false;
    }

    public void ClickBuy()
    {
        // Too few gems ends the click silently: no message and no callback.
        if (PlayerGameplay.Instance.Gems < m_info.Price)
        {
            return;
        }

        PlayerGameplay.Instance.AddGems(-m_info.Price);
        PlayerGameplay.Instance.CompositionsUnlocked.Add(m_info.ID);
        // Saves before the callback runs, so the unlock is on disk even if the callback fails.
        SaveManager.Instance.SaveGlobal();
        SetBought();
        m_onBuy(m_info, transform);
    }
}
