// Stand-in for Unity IAP's Product.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
    }
}
