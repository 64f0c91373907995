// Stand-in for the store behind Unity IAP: it answers unpaid, unless a test allowed the next purchase.
using System;

namespace UnityEngine.Purchasing
{
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener m_listener;

        public ProductCollection products { get; private set; }

        public StandInStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            m_listener = listener;
            products = new ProductCollection { all = builder.products.ConvertAll(d => new Product { definition = d }).ToArray() };
        }

        public void InitiatePurchase(Product product)
        {
            bool paid = StandardPurchasingModule.s_allowNextPurchase;
            StandardPurchasingModule.s_allowNextPurchase = false;
            ServiceLoop.Later(() =>
            {
                if (paid)
                    m_listener.ProcessPurchase(new PurchaseEventArgs(product));
                else
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        public T GetExtension<T>() => (T)(object)this;

        /// <summary>
        /// Always reports failure; Apple's restore reports whether it succeeded.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => ServiceLoop.Later(() => callback(false));
    }
}
