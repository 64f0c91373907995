// Stand-in for Unity IAP (billing): UnityPurchasing and the store interfaces; the store answers on a later frame.
using System;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete = 0 }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder);
            ServiceLoop.Later(() => listener.OnInitialized(store, store));
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // The files only import this namespace; a namespace exists once it holds a type.
    internal static class ReceiptValidation { }
}
