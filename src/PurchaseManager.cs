/*
 * Runs in-app purchasing through Unity IAP. Start creates the callback tables and registers the
 * consumable and non-consumable product IDs. OnInitialized then stores the controller and
 * extension provider, which every other method checks before acting. BuyProductID records a
 * success and a failure callback per product ID and starts the purchase; the store answers in
 * ProcessPurchase or OnPurchaseFailed, which run the matching callback and drop both entries.
 * Transactions that arrive with no recorded callback go to RestoreByID, which grants no-ads and
 * tops up leader counts from the player's saved leaders.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
  /// <summary>
  /// Assigned in Start rather than Awake, so it is null for other scripts until this object's Start
  /// has run.
  /// </summary>
  public static PurchaseManager Instance;

  public static string ProductPackGems0 = "com.pelnerix.kingcrusher.packgems0";
  public static string ProductPackGems1 = "com.pelnerix.kingcrusher.packgems1";
  public static string ProductPackGems2 = "com.pelnerix.kingcrusher.packgems2";
  public static string ProductPackGems3 = "com.pelnerix.kingcrusher.packgems3";
  public static string ProductPackGems4 = "com.pelnerix.kingcrusher.packgems4";
  public static string ProductPackGems5 = "com.pelnerix.kingcrusher.packgems5";
  public static string ProductNoAds = "com.pelnerix.kingcrusher.noads";
  public static string ProductStarterPack = "com.pelnerix.kingcrusher.starterpack";
  public static string ProductMercenaryPack = "com.pelnerix.kingcrusher.mercenarypack";
  public static string ProductStarterPack2 = "com.pelnerix.kingcrusher.starterpack2";
  public static string ProductMercenaryPack2 = "com.pelnerix.kingcrusher.mercenarypack2";
  public static string ProductDailyLeader = "com.pelnerix.kingcrusher.dailyleader";

  private static IStoreController m_StoreController;          // The Unity Purchasing system.
  private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

  /// <summary>
  /// Keyed by product ID. BuyProductID adds one entry to each table, and whichever of
  /// ProcessPurchase or OnPurchaseFailed fires removes both, so each product has at most one
  /// pending request.
  /// </summary>
  private static Dictionary<string, System.Action<PurchaseEventArgs>> s_onPurchaseSuccess;
  private static Dictionary<string, System.Action<Product, PurchaseFailureReason>> s_onPurchaseFail;

  /// <summary>
  /// Counts daily-leader transactions seen since RestorePurchases last reset it on Apple platforms.
  /// Because it is static, it keeps counting across scene reloads within one app run.
  /// </summary>
  private static int s_goldLeaderCount = 0;

  void Start()
  {
    Instance = this;

    // The tables are created before InitializePurchasing so ProcessPurchase can look them up as
    // soon as the store delivers transactions. Recreating them on every Start drops pending
    // callbacks from an earlier instance.
    s_onPurchaseSuccess = new Dictionary<string, System.Action<PurchaseEventArgs>>();
    s_onPurchaseFail = new Dictionary<string, System.Action<Product, PurchaseFailureReason>>();

    // The controller is static, so a later instance skips initialization when an earlier one
    // already completed it.
    if (m_StoreController == null)
    {
      InitializePurchasing();
    }
  }

  public void InitializePurchasing()
  {
    if (IsInitialized())
    {
      return;
    }

    var module = StandardPurchasingModule.Instance();

    // The FakeStore supports: no-ui (always succeeding), basic ui (purchase pass/fail), and
    // developer ui (initialization, purchase, failure code setting). These correspond to
    // the FakeStoreUIMode Enum values passed into StandardPurchasingModule.useFakeStoreUIMode.
    module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

    var builder = ConfigurationBuilder.Instance(module);

        // Consumables can be bought repeatedly, while the non-consumable products below are owned
        // once and can come back on restore.
        builder.AddProduct(ProductPackGems0, ProductType.Consumable);
        builder.AddProduct(ProductPackGems1, ProductType.Consumable);
        builder.AddProduct(ProductPackGems2, ProductType.Consumable);
        builder.AddProduct(ProductPackGems3, ProductType.Consumable);
        builder.AddProduct(ProductPackGems4, ProductType.Consumable);
        builder.AddProduct(ProductPackGems5, ProductType.Consumable);

        builder.AddProduct(ProductNoAds, ProductType.NonConsumable);
        builder.AddProduct(ProductStarterPack, ProductType.NonConsumable);
        builder.AddProduct(ProductMercenaryPack, ProductType.NonConsumable);

        builder.AddProduct(ProductStarterPack2, ProductType.NonConsumable);
        builder.AddProduct(ProductMercenaryPack2, ProductType.NonConsumable);

        builder.AddProduct(ProductDailyLeader, ProductType.Consumable);

    // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
    // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
    UnityPurchasing.Initialize(this, builder);
  }


  private bool IsInitialized()
  {
    // Only say we are initialized if both the Purchasing references are set.
    return m_StoreController != null && m_StoreExtensionProvider != null;
  }


  public Product GetProduct(string name)
  {
    if (!IsInitialized())
    {
      Debug.LogError("Purchase not initialized !");
      // Callers get null both before initialization and when the store does not know the ID.
      return null;
    }

    Product product = m_StoreController.products.WithID(name);

    return product;
  }

  public void BuyProductID(string productId, System.Action<PurchaseEventArgs> purchaseSuccess, System.Action<Product, PurchaseFailureReason> purchaseFail)
  {
    // If Purchasing has been initialized ...
    if (IsInitialized())
    {
      // ... look up the Product reference with the general product identifier and the Purchasing 
      // system's products collection.
      Product product = m_StoreController.products.WithID(productId);

      // If the look up found a product for this device's store and that product is ready to be sold ... 
      if (product != null && product.availableToPurchase)
      {
        // A leftover entry from an earlier unanswered purchase of the same product is removed,
        // because Dictionary.Add throws on a duplicate key. The older callbacks are then never
        // called.
        if (s_onPurchaseSuccess.ContainsKey(product.definition.id))
        {
          s_onPurchaseSuccess.Remove(product.definition.id);
          s_onPurchaseFail.Remove(product.definition.id);
          Debug.Log("pending buy ?");
        }

        s_onPurchaseSuccess.Add(product.definition.id, purchaseSuccess);
        s_onPurchaseFail.Add(product.definition.id, purchaseFail);

        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

        // Buy the product, expecting a response either through ProcessPurchase or OnPurchaseFailed
        // asynchronously.
        m_StoreController.InitiatePurchase(product);
      }

      // Otherwise ...
      else
      {
        // ... report the product look-up failure situation  
        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
      }
    }

    // Otherwise ...
    else
    {
      // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
      // retrying initiailization.
      Debug.Log("BuyProductID FAIL. Not initialized.");
    }
  }

  // Restore purchases previously made by this customer. Some platforms automatically restore 
  // purchases. Apple currently requires explicit purchase restoration for IAP.
  public void RestorePurchases()
  {
    // If Purchasing has not yet been set up ...
    if (!IsInitialized())
    {
      // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
      Debug.Log("RestorePurchases FAIL. Not initialized.");
      return;
    }

    // If we are running on an Apple device ... 
    if (Application.platform == RuntimePlatform.IPhonePlayer ||
        Application.platform == RuntimePlatform.OSXPlayer)
    {
      // Resets the daily-leader tally so that daily-leader transactions delivered during this
      // restore are counted from zero, one per ProcessPurchase call.
      s_goldLeaderCount = 0;

      // ... begin restoring purchases
      Debug.Log("RestorePurchases started ...");

      // Fetch the Apple store-specific subsystem.
      var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
      // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
      // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
      apple.RestoreTransactions((result) =>
      {
        // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases
        // are available to be restored.
        Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
        
      });
    }
    // Otherwise ...
    else
    {
      // We are not running on an Apple device. No work is necessary to restore purchases.
      Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
    }
  }

  //  
  // --- IStoreListener
  //

  public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
  {
    // Purchasing has succeeded initializing. Collect our Purchasing references.
    Debug.Log("OnInitialized: PASS");

    // Overall Purchasing system, configured with products for this application.
    m_StoreController = controller;
    // Store specific subsystem, for accessing device-specific store features.
    m_StoreExtensionProvider = extensions;
  }


  /// <summary>
  /// Leaves the controller null, so IsInitialized stays false and GetProduct, BuyProductID and
  /// RestorePurchases all refuse. Nothing here retries.
  /// </summary>
  public void OnInitializeFailed(InitializationFailureReason error)
  {
    // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
  }

  /// <summary>
  /// Returning Complete tells the store the transaction is finished whether or not a callback
  /// existed, so the store does not deliver it again.
  /// </summary>
  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
  { 
    string productId = args.purchasedProduct.definition.id;
    if (s_onPurchaseSuccess.ContainsKey(productId))
    {
      // The success callback runs before the entries are removed. If it throws, both entries stay
      // and the exception leaves ProcessPurchase.
      s_onPurchaseSuccess[productId](args);
      s_onPurchaseSuccess.Remove(productId);
      s_onPurchaseFail.Remove(productId);
    }
    else
    {
      // With no pending request for this ID, the transaction did not start from BuyProductID since
      // the tables were created, so it is handled as a restore.
      RestoreByID(productId);
    }

    return PurchaseProcessingResult.Complete;
  }

  public void RestoreByID(string productId)
  {
    // Gem packs match none of these branches, so a gem transaction with no recorded callback
    // grants nothing here.
    if (string.Equals(productId, ProductNoAds, System.StringComparison.Ordinal))
    {
      if (!PlayerGameplay.Instance.NoAds)
        PlayerGameplay.Instance.SetNoAds();
    }
    // Or ... unlock pack with items + NoAds
    else if (string.Equals(productId, ProductStarterPack, System.StringComparison.Ordinal) || string.Equals(productId, ProductStarterPack2, System.StringComparison.Ordinal))
    {
      // Both starter pack IDs grant no-ads in addition to leaders.
      if (!PlayerGameplay.Instance.NoAds)
        PlayerGameplay.Instance.SetNoAds();

      // If the pack is already marked bought, missing leaders are topped up to at least two
      // Rarity1 and one Rarity2. The counts cover every saved leader of that rarity, whatever its
      // source. For example, one Rarity1 and zero Rarity2 saved adds one of each. Otherwise the
      // pack goes to ShopCanvas.BuyStarterPackMethod with false.
      if (PlayerGameplay.Instance.StarterpackBought)
      {
        int rarity1CountTmp = GetPersistentLeaderCountByRarity(LeaderRarity.Rarity1);
        int rarity2CountTmp = GetPersistentLeaderCountByRarity(LeaderRarity.Rarity2);

        int addCountTmp = 0;

        if (rarity1CountTmp < 2)
        {
          addCountTmp = 2 - rarity1CountTmp;
          AddLeader(LeaderRarity.Rarity1, addCountTmp);
        }

        if (rarity2CountTmp < 1)
        {
          addCountTmp = 1 - rarity2CountTmp;
          AddLeader(LeaderRarity.Rarity2, addCountTmp);
        }
      }
      else
      {
        ShopCanvas.BuyStarterPackMethod(false);
      }

    }
    else if (string.Equals(productId, ProductMercenaryPack, System.StringComparison.Ordinal) || string.Equals(productId, ProductMercenaryPack2, System.StringComparison.Ordinal))
    {
      if (!PlayerGameplay.Instance.NoAds)
        PlayerGameplay.Instance.SetNoAds();

      // Same top-up with the targets swapped, to at least one Rarity1 and two Rarity2. For
      // example, two Rarity1 and one Rarity2 saved adds only one Rarity2.
      if (PlayerGameplay.Instance.MercenaryPackBought) 
      {
        int rarity1CountTmp = GetPersistentLeaderCountByRarity(LeaderRarity.Rarity1);
        int rarity2CountTmp = GetPersistentLeaderCountByRarity(LeaderRarity.Rarity2);

        int addCountTmp = 0;

        if (rarity1CountTmp < 1)
        {
          addCountTmp = 1 - rarity1CountTmp;
          AddLeader(LeaderRarity.Rarity1, addCountTmp);
        }

        if (rarity2CountTmp < 2)
        {
          addCountTmp = 2 - rarity2CountTmp;
          AddLeader(LeaderRarity.Rarity2, addCountTmp);
        }
      }
      else
      {
        ShopCanvas.BuyMercenaryPackMethod(false);
      }
    }
    else if (string.Equals(productId, ProductDailyLeader, System.StringComparison.Ordinal))
    {
      // Each daily-leader transaction raises the tally, and Rarity3 leaders are added only when
      // saved ones fall short of it. For example, a tally of 3 with 1 saved adds 2, while a tally
      // of 1 with 2 saved adds none.
      s_goldLeaderCount++;

      int goldLeaderCountTmp = GetPersistentLeaderCountByRarity(LeaderRarity.Rarity3);

      int addCountTmp = 0;

      if (goldLeaderCountTmp < s_goldLeaderCount)
      {
        addCountTmp = s_goldLeaderCount - goldLeaderCountTmp;
        AddLeader(LeaderRarity.Rarity3, addCountTmp);
      }

    }
  }

  /// <summary>
  /// Each new leader is checked with ShopCanvas.IsDuplicate. A duplicate goes to
  /// ShopCanvas.DuplicateBehavior and is not saved, so it does not raise the count that
  /// GetPersistentLeaderCountByRarity returns.
  /// </summary>
  private void AddLeader(LeaderRarity rarity, int count = 1)
  {
    for (int i = 0; i < count; i++)
    {
      LeaderInstance leaderInstanceTmp = LeaderInformations.Instance.GetNewLeaderInstance(rarity);

      bool isDuplicate = ShopCanvas.IsDuplicate(leaderInstanceTmp.LeaderType);

      if (isDuplicate)
      {
        ShopCanvas.DuplicateBehavior(leaderInstanceTmp);
      }
      else
      {
        // Added to both lists; PersistentLeader is the list the top-up counts read.
        PlayerGameplay.Instance.LeadersUnlocked.Add(leaderInstanceTmp);
        PlayerGameplay.Instance.PersistentLeader.Add(leaderInstanceTmp);
      }
    }
  }

  private int GetPersistentLeaderCountByRarity(LeaderRarity rarity)
  {
    if (PlayerGameplay.Instance.PersistentLeader.Count == 0)
      return 0;

    int tmpCount = 0;

    foreach (LeaderInstance leaderInstance in PlayerGameplay.Instance.PersistentLeader)
    {
      // Rarity comes from LeaderInformations for each instance, so counting takes one lookup per
      // saved leader.
      if (LeaderInformations.Instance.GetRarity(leaderInstance) == rarity)
        tmpCount++;
    }

    return tmpCount;
  }

  public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
  {
    string productId = product.definition.id;

    // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
    // this reason with the user to guide their troubleshooting actions.
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                            product.definition.storeSpecificId, failureReason));

    // Failures for products with no recorded callback are only logged. Otherwise the failure
    // callback runs and both table entries are cleared, so the next BuyProductID for that product
    // starts fresh.
    if (s_onPurchaseFail.ContainsKey(productId))
    {
      s_onPurchaseFail[productId](product, failureReason);
      s_onPurchaseSuccess.Remove(productId);
      s_onPurchaseFail.Remove(productId);
    }
  }
}
