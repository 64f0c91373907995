/*
 * Shows the store's localized price for ShopID once at Start, or "-" when the product is not
 * found.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class PriceText : MonoBehaviour
{
    public TextMeshProUGUI TextPrice;
    public string ShopID;

    public void Start()
    {
        Product product = PurchaseManager.Instance.GetProduct(ShopID);
        TextPrice.text = product != null ? product.metadata.localizedPriceString : "-";
    }
}
