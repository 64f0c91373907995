// Stand-in for Unity IAP's StandardPurchasingModule.
namespace UnityEngine.Purchasing
{
    public enum FakeStoreUIMode { StandardUser = 0 }

    public class StandardPurchasingModule
    {
        internal static bool s_allowNextPurchase;

        public FakeStoreUIMode useFakeStoreUIMode;

        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();

        // Test only: the next purchase goes through to ProcessPurchase instead of failing.
        public static void AllowNextPurchaseForTest() => s_allowNextPurchase = true;
    }
}
