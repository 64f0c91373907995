// Stand-in for Unity IAP's ConfigurationBuilder: the products the store will offer.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1 }

    public class ConfigurationBuilder
    {
        public List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored here, unlike Unity IAP.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }
}
