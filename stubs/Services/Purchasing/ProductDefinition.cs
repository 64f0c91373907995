// Stand-in for Unity IAP's ProductDefinition.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }
}
