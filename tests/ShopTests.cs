/*
 * Checks gem packs, rewarded videos and the restoring of purchases through the purchase manager.
 * Boot clears the manager's non-public static fields by reflection so no store state carries over,
 * then boots the game. Unless storeReady is false, it steps once so the store is ready. GemPack
 * builds a button for the first gem product worth 120 gems, wired so a click calls OnClickBuy. Buy
 * clicks it and runs 0.1 s for the result. Restore hands the manager a purchase as if the store
 * reported it unasked.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    // A fresh process: the store's statics cleared, then the host's start.
    private static void Boot(bool storeReady = true)
    {
        foreach (FieldInfo field in typeof(PurchaseManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            field.SetValue(null, field.FieldType.IsValueType ? 0 : null);
        TestGame.Boot();
        if (storeReady)
            EngineHost.Step();
    }

    private static GemButton GemPack()
    {
        GemButton pack = new GameObject("GemButton").AddComponent<GemButton>();
        pack.TextDesc = TestGame.Text(pack, "TextDescription");
        pack.TextAmount = TestGame.Text(pack, "TextAmount");
        pack.ButtonBuy = TestGame.Button(pack, "Button");
        pack.TextPrice = TestGame.Text(pack.ButtonBuy, "TextPrice");
        pack.ButtonBuy.onClick.AddListener(pack.OnClickBuy);
        pack.GemsToGive = 120;
        pack.GemsPack = PurchaseManager.ProductPackGems1;
        return pack;
    }

    private static void Buy(GemButton pack)
    {
        pack.ButtonBuy.Click();
        EngineHost.Run(0.1f);
    }

    [Fact]
    public void GemPackGivesGemsOnlyWhenTheStoreReportsThePurchase()
    {
        Boot();
        GemButton pack = GemPack();
        // The price string is set on the product's metadata before Initialize reads it.
        PurchaseManager.Instance.GetProduct(pack.GemsPack).metadata.localizedPriceString = "1,99 €";
        pack.Initialize(1);
        Assert.Equal(new[] { "A pouch of gems", "120 gems", "1,99 €" }, new[] { pack.TextDesc.text, pack.TextAmount.text, pack.TextPrice.text });

        // Without AllowNextPurchaseForTest the store does not report the purchase, so no gems are
        // given.
        Buy(pack);
        Assert.Equal(0, PlayerGameplay.Instance.Gems);

        StandardPurchasingModule.AllowNextPurchaseForTest();
        Buy(pack);
        Assert.Equal(120, PlayerGameplay.Instance.Gems);
        // The gems are also in the stored save.
        Assert.Equal(120, SaveManager.Instance.LoadGlobal().Gems);
    }

    [Fact]
    public void RewardedVideoRewardsAtOnceWithNoAdsElseTheAdDecidesOnce()
    {
        TestGame.Boot();
        int won = 0, lost = 0;
        // The two callbacks count rewards and failures over three calls.
        System.Action show = () => AdManager.Instance.ShowRewardedVideo(() => won++, () => lost++, "TEST");
        PlayerGameplay.Instance.NoAds = true;
        // With no ads the reward is given at once and the no-ad canvas is shown.
        show();
        Assert.Equal(1, won);
        Assert.NotNull(GameObject.Find("CanvasNoAd(Clone)"));

        PlayerGameplay.Instance.NoAds = false;
        Assert.True(AdManager.Instance.IsAdAvailable());
        show();
        EngineHost.Run(0.1f);
        // The ad plays and rewards within 0.1 s.
        Assert.Equal((2, 0), (won, lost));

        // FailAds makes ads unavailable. It is reset in finally so a failing assertion cannot
        // leave ads failing for later tests.
        MyAdsManager.FailAds = true;
        try
        {
            Assert.False(AdManager.Instance.IsAdAvailable());
            show();
            EngineHost.Run(0.1f);
        }
        finally
        {
            MyAdsManager.FailAds = false;
        }
        Assert.Equal((2, 1), (won, lost));
    }

    [Fact]
    public void PurchaseStartedBeforeTheStoreIsReadyIsNotMade()
    {
        Boot(false);
        GemButton pack = GemPack();
        pack.Initialize(0);
        // Before the store is ready the price shows a dash.
        Assert.Equal("-", pack.TextPrice.text);

        StandardPurchasingModule.AllowNextPurchaseForTest();
        Buy(pack);
        // The attempt made before the store was ready does not use up the allowed purchase, so the
        // next click goes through.
        Assert.Equal(0, PlayerGameplay.Instance.Gems);
        Buy(pack); // the store is ready now: this one goes through
        Assert.Equal(120, PlayerGameplay.Instance.Gems);
    }

    // The store reports a purchase that no buyer waits for.
    private static void Restore(string productId)
    {
        PurchaseManager.Instance.ProcessPurchase(new PurchaseEventArgs(PurchaseManager.Instance.GetProduct(productId)));
    }

    private static int Owned(LeaderRarity rarity)
    {
        return PlayerGameplay.Instance.PersistentLeader.FindAll(l => LeaderInformations.Instance.GetRarity(l) == rarity).Count;
    }

    [Fact]
    public void PurchaseWithNoPendingBuyerIsRestored()
    {
        Boot();
        PlayerGameplay player = PlayerGameplay.Instance;
        Restore(PurchaseManager.ProductNoAds);
        // Restoring ProductNoAds sets NoAds and saves it.
        Assert.True(SaveManager.Instance.LoadGlobal().NoAds);

        // Not bought yet: the pack is given.
        player.NoAds = false;
        Restore(PurchaseManager.ProductStarterPack2);
        Assert.True(player.NoAds && player.StarterpackBought && SaveManager.Instance.LoadGlobal().StarterpackBought);
        Assert.Equal(1, Owned(LeaderRarity.Rarity2));
        // The pack gives exactly one Rarity2 leader and one or two Rarity1 leaders.
        Assert.InRange(Owned(LeaderRarity.Rarity1), 1, 2);

        // Bought, its silver leader lost: only that one comes back.
        player.PersistentLeader = new List<LeaderInstance> { new LeaderInstance { LeaderType = 0 }, new LeaderInstance { LeaderType = 1 } };
        player.LeadersUnlocked = new List<LeaderInstance>(player.PersistentLeader);
        Restore(PurchaseManager.ProductStarterPack);
        // Two Rarity1 leaders are already owned, so only the missing Rarity2 leader is added.
        Assert.Equal((2, 1), (Owned(LeaderRarity.Rarity1), Owned(LeaderRarity.Rarity2)));
    }

    [Fact]
    public void DailyLeaderRestoresEachGoldLeaderAndADuplicateTurnsIntoXP()
    {
        Boot();
        Restore(PurchaseManager.ProductDailyLeader);
        LeaderInstance gold = Assert.Single(PlayerGameplay.Instance.PersistentLeader);
        Assert.Equal(LeaderRarity.Rarity3, LeaderInformations.Instance.GetRarity(gold));

        // The second is the only gold leader again: a duplicate, given as XP.
        Restore(PurchaseManager.ProductDailyLeader);
        Assert.Single(PlayerGameplay.Instance.PersistentLeader);
        // The XP given equals the gold removal amount from the menu data.
        Assert.Equal(MainMenuScene.Instance.Datas.LeaderRemovedXPGivenGold, gold.XP);
    }
}
