// Stand-in for Unity IAP's ProductMetadata: the stand-in store has no price string.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString;
    }
}
