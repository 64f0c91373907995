/*
 * Drives one gem-pack shop entry. Initialize fills its localized texts and store price, OnClickBuy
 * buys GemsPack through PurchaseManager and grants GemsToGive on success, and SetInteractable
 * greys the entry out.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GemButton : MonoBehaviour
{
    public ActorViewUIStandAlone GemIcon;
    public TextMeshProUGUI TextDesc;
    public TextMeshProUGUI TextAmount;
    public TextMeshProUGUI TextPrice;
    public Button ButtonBuy;
    /// <summary>
    /// Graphics tinted by SetInteractable; null entries are skipped.
    /// </summary>
    public List<Graphic> Elements;

    public int GemsToGive;
    public string GemsPack;

    public void Initialize(int index)
    {
        TranslationBase.SetText(TextDesc, string.Format("GEM_BUTTON_{0}_DESC", index));
        TranslationBase.SetText(TextAmount, "GEM_BUTTON_AMOUNT", string.Empty, GemsToGive);

        Product product = PurchaseManager.Instance.GetProduct(GemsPack);
        // Shows "-" when the store has no product for GemsPack.
        TextPrice.text = product != null ? product.metadata.localizedPriceString : "-";
    }

    /// <summary>
    /// Editor context-menu helper that fills the references from fixed child names; Elements is
    /// left as it is.
    /// </summary>
    [ContextMenu("GetComponents")]
    public void GetComponent()
    {
        GemIcon = transform.Find("ImageGem").GetComponent<ActorViewUIStandAlone>();

        ButtonBuy = transform.Find("Button").GetComponent<Button>();
        TextDesc = transform.Find("TextDescription").GetComponent<TextMeshProUGUI>();
        TextAmount = transform.Find("TextAmount").GetComponent<TextMeshProUGUI>();
        TextPrice = ButtonBuy.transform.Find("TextPrice").GetComponent<TextMeshProUGUI>();
    }

    public void SetInteractable(bool state)
    {
        // The disabled state tints every listed graphic gray and turns off the buy button.
        Color color = Color.white;
        if (!state)
        {
            color = Color.gray;
        }

        foreach (Graphic element in Elements)
        {
            if (element != null)
            {
                element.color = color;
            }
        }

        ButtonBuy.interactable = state;
    }

    public void Shine()
    {
        GemIcon.PlayAction("Shine");
    }

    public void OnClickBuy()
    {
        PurchaseManager.Instance.BuyProductID(GemsPack, BuySuccess, BuyFailed);
    }

    private void BuySuccess(PurchaseEventArgs args)
    {
        PlayerGameplay.Instance.AddGems(GemsToGive, true);
    }

    private void BuyFailed(Product product, PurchaseFailureReason reason)
    {
        // A failure is only logged and no gems are given.
        Debug.Log("Fail product " + product);
    }
}
