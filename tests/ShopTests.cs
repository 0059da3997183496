/*
 * Drives the shop panel through typed shell commands and checks prices, red dots, offer states and
 * the player's gem and gold as the server converter reads them. Player builds a fresh scene and
 * sets starting currencies; each test then opens tabs, clicks buy buttons and reads results, some
 * after rewriting saved data. Purchases that need a real payment go through IAPController. Without
 * the PaidStore subclass those purchases leave currencies unchanged and the offer still selling;
 * with it, Charge succeeds and the rewards arrive. Some tests rebuild the scene after editing
 * saves to check what a new day resets.
 */
using System;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class ShopTests
{
    const string Shop = "UI-PanelShop/";
    /// <summary>
    /// Tab and item index are appended, e.g. Offer + "0/txtPriceSale" is the first offer's sale
    /// price.
    /// </summary>
    const string Offer = Shop + "shopTabs_0/uiOffers_";
    const string Ads = Shop + "shopTabs_1/containerSupplyAds_";
    const string Lot = Shop + "shopTabs_2/itemShopAircraftModules_";

    /// <summary>A store that charges every purchase; only these tests use it.</summary>
    class PaidStore : IAPController
    {
        /// <summary>
        /// Reports every charge as paid, so the base controller goes on to grant the product.
        /// </summary>
        protected override bool Charge(string productId) => true;
    }

    static void Player(int gem, int money)
    {
        TestScene.Fresh();
        ClientClassConverter.SetGem(gem);
        ClientClassConverter.SetMoney(money);
    }

    static void Run(params string[] lines) => Assert.DoesNotContain("error", TestScene.Run(lines));

    static string Text(string path) => Shell.Find(path).GetComponent<TextMeshProUGUI>().text;

    static bool Active(string path) => Shell.Find(path).activeSelf;

    /// <summary>
    /// Read from the server converter, so they show the stored values, not the on-screen labels.
    /// </summary>
    static int Gem => ServerClassConverter.GetGem();

    static int Money => ServerClassConverter.GetMoney();

    [Fact]
    public void OffersShowPricesAndTheAirmanPackIsBoughtWithGems()
    {
        Player(500, 1000);
        Run("open UI-PanelShop", "wait 0.1");
        Assert.Equal("$9.99", Text(Offer + "0/priceGroup/txtPriceOriginal"));
        Assert.Equal("$4.99", Text(Offer + "0/txtPriceSale"));
        // Offer 5 is priced in gems, 100 of them, with sprite 3 as the currency icon.
        Assert.Equal("100 <sprite=3>", Text(Offer + "5/txtPriceSale"));
        Assert.True(Active(Offer + "6/priceGroup/variant_1"));
        Assert.False(Active(Offer + "6/priceGroup/variant_2"));

        // Without PaidStore the starter pack purchase does nothing: popup open, gems at 500, state
        // still Selling.
        Run("click " + Offer + "0/btnOpenPopup", "click UIOfferManager/popupStarterPack/btnBuy");
        Assert.True(Active("UIOfferManager/popupStarterPack"));
        Assert.Equal(500, Gem);
        Assert.Equal(OfferPackageState.Selling, ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack).state);

        Run("click UIOfferManager/popupStarterPack/btnClose", "click " + Offer + "5/btnOpenPopup",
            "click UIOfferManager/popupAirmanSupplyPack/btnBuy");
        // The airman pack cost 100 gems (500 to 400) and gave 10000 gold (1000 to 11000), and its
        // label turns to SOLD.
        Assert.Equal(400, Gem);
        Assert.Equal(11000, Money);
        Assert.Equal("SOLD", Text(Offer + "5/txtPriceSale"));
        Assert.True(Shell.Find(Offer + "5/txtPriceSale").activeInHierarchy);
        // Rank 0 is recorded as bought, which ends the rank offer.
        Assert.Equal(new[] { 0 }, ServerClassConverter.GetShopRankOffer().listRankBought);
        Assert.False(ShopHandler.Instance.IsSellingRankOffer());
    }

    [Fact]
    public void AdsContainerClaimGrantsItMovesOnAndClearsItsDot()
    {
        Player(500, 1000);
        // The container dot is raised before the panel opens so the tab can show it.
        PanelShop.ActiveRedDotNotifyTabShop(PanelShop.RedDotNotifyTab.RedDotContainer);
        Run("open UI-PanelShop", "click " + Shop + "btnOpenTabShop_1", "wait 0.1");
        // Only the first ads container is ready; the later ones wait their turn.
        Assert.Equal(new[] { "Ready", "Waiting", "Waiting" }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Text(Ads + i + "/txtTimerContainerSupplyAds")));
        Assert.True(Active(Shop + "btnOpenTabShop_1/redDotNotifyTabShops_1"));

        Run("click " + Ads + "1/btnOpenContainerSupplyAds");
        // A waiting container's popup hides the watch button.
        Assert.False(Active(Shop + "popupContainerAds/btnWatchClaimContainerInPopup"));
        Run("click " + Shop + "popupContainerAds/btnClose", "click " + Ads + "0/btnOpenContainerSupplyAds",
            "click " + Shop + "popupContainerAds/btnWatchClaimContainerInPopup", "wait 0.1");
        // Claiming container 0 gave 500 gold, moved the index to 1, marked 0 Done and started
        // container 1's timer just under an hour, and cleared both dots.
        Assert.Equal(1500, Money);
        Assert.Equal(1, ShopHandler.Instance.GetCurrentShopAdsIndex());
        Assert.Equal("Done", Text(Ads + "0/txtTimerContainerSupplyAds"));
        Assert.StartsWith("00:59:", Text(Ads + "1/txtTimerContainerSupplyAds"));
        Assert.False(Active(Shop + "btnOpenTabShop_1/redDotNotifyTabShops_1"));
        Assert.False(Active("NavigationTabMenu/redDots_0"));
    }

    [Fact]
    public void GemContainerTakesGemsAndGrantsItsRewards()
    {
        Player(60, 0);
        int combos = 0;
        // Counts OnBuyComboCompleted, which should fire once per paid container.
        ShopHandler.Instance.OnBuyComboCompleted += index => combos++;
        Run("open UI-PanelShop", "click " + Shop + "btnOpenTabShop_1", "wait 0.1",
            "click " + Shop + "shopTabs_1/containerSupply_0/btnOpenPopupContainerSupplys_0",
            "click " + Shop + "popupContainerSupplys_0/btnBuy");
        // The container cost 50 gems (60 to 10), gave 3000 gold and fired the event once.
        Assert.Equal((10, 3000, 1), (Gem, Money, combos));
        Run("click " + Shop + "shopTabs_1/containerSupply_0/btnOpenPopupContainerSupplys_0",
            "click " + Shop + "popupContainerSupplys_0/btnBuy");
        // With 10 gems left the second buy shows the not-enough popup and takes nothing.
        Assert.Equal("Not enough gems", Text(Shop + "popupNotEnough/txtTitlePopupNotEnough"));
        Assert.Equal((10, 1), (Gem, combos));
    }

    [Fact]
    public void ModuleLotIsBoughtWithGoldAndShortGoldLeadsToTheGoldTab()
    {
        Player(0, 0);
        PanelShop.ActiveRedDotNotifyTabShop(PanelShop.RedDotNotifyTab.RedDotModule);
        var lot = ShopHandler.Instance.listItemModuleAircraftInShop;
        var kinds = new System.Collections.Generic.List<AircraftKind>(lot.Keys);
        // Gold equals the first lot's price exactly, so the purchase should leave 0.
        ClientClassConverter.SetMoney(lot[kinds[0]].GoldToBuy);
        // changed starts at -1 so the test can tell whether the event fired at all.
        int modules = AircraftHandler.Instance.GetAircraftInfo(kinds[0]).module, changed = -1;
        Action<AircraftKind, int> onChanged = (kind, count) => changed = count;
        AircraftHandler.OnModuleAircraftChanged += onChanged;
        Run("open UI-PanelShop", "wait 0.1");
        // The module dot shows on the navigation tab until the module tab is opened.
        Assert.True(Active("NavigationTabMenu/redDots_0"));
        Run("click " + Shop + "btnOpenTabShop_2", "wait 0.1");
        Assert.False(Active(Shop + "btnOpenTabShop_2/redDotNotifyTabShops_2"));
        Assert.False(Active("NavigationTabMenu/redDots_0"));
        Assert.Equal(lot[kinds[0]].GoldToBuy + " <sprite=2>", Text(Lot + "0/txtPrice"));

        Run("click " + Lot + "0/btnBuyItem");
        // Unsubscribed at once because the event is static and would outlive this test.
        AircraftHandler.OnModuleAircraftChanged -= onChanged;
        Assert.Equal(0, Money);
        // The event reports the new module count: the old count plus the lot's NumberOfModule.
        Assert.Equal(modules + lot[kinds[0]].NumberOfModule, changed);
        Assert.Equal("Sold", Text(Lot + "0/txtPrice"));
        Assert.False(Shell.Find(Lot + "0/btnBuyItem").GetComponent<Button>().interactable);

        Run("click " + Lot + "1/btnBuyItem");
        Assert.Equal("Not enough gold", Text(Shop + "popupNotEnough/txtTitlePopupNotEnough"));
        Assert.False(lot[kinds[1]].IsBought);
        // The not-enough popup's button closes it and opens tab 3.
        Run("click " + Shop + "popupNotEnough/btnOpenShopNot", "wait 0.1");
        Assert.False(Active(Shop + "popupNotEnough"));
        Assert.True(Active(Shop + "shopTabs_3"));
    }

    [Fact]
    public void GoldIsBoughtWithGemsAndGemPacksEndUnpaid()
    {
        Player(100, 1000);
        Run("open UI-PanelShop", "click " + Shop + "btnOpenTabShop_3", "wait 0.1");
        // Gem pack 3 starts at $9.99 with its sale icon shown.
        Assert.Equal("$9.99", Text(Shop + "shopTabs_3/gemPack_3/txtPriceShopGemNormals_3"));
        Assert.True(Active(Shop + "shopTabs_3/gemPack_3/iconSaleGems_3"));
        Run("click " + Shop + "shopTabs_3/goldPack_1/btnBuyGold_1");
        // Gold pack 1 cost 90 gems (100 to 10) and gave 5000 gold (1000 to 6000).
        Assert.Equal((10, 6000), (Gem, Money));
        // Without PaidStore neither gem pack adds gems.
        Run("click " + Shop + "shopTabs_3/gemPack_3/btnBuyGems_3", "click " + Shop + "shopTabs_3/gemPack_0/btnBuyGems_0");
        Assert.Equal(10, Gem);
        Run("click " + Shop + "shopTabs_3/goldPack_0/btnBuyGold_0");
        Assert.Equal("Not enough gems", Text(Shop + "popupNotEnough/txtTitlePopupNotEnough"));
        Assert.Equal((10, 6000), (Gem, Money));
    }

    [Fact]
    public void PaidPurchasesGrantWhatTheyOffer()
    {
        Player(0, 0);
        // Adding the component puts the paying store into the scene before the shop opens.
        new GameObject("PaidStore").AddComponent<PaidStore>();
        Run("open UI-PanelShop", "wait 0.1", "click " + Offer + "0/btnOpenPopup", "click UIOfferManager/popupStarterPack/btnBuy");
        // From zero the starter pack gave 300 gems and 20000 gold, closed its popup and became
        // Bought.
        Assert.Equal((300, 20000), (Gem, Money));
        Assert.False(Active("UIOfferManager/popupStarterPack"));
        Assert.Equal(OfferPackageState.Bought, ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack).state);

        Run("click " + Offer + "2/btnOpenPopup", "click UIOfferManager/popupOfferPremium/btnBuy");
        Assert.True(SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"));
        Assert.Equal("PremiumStatus", ServerClassConverter.GetSubscriptionOfferServer().id);

        Run("click " + Shop + "btnOpenTabShop_3", "wait 0.1", "click " + Shop + "shopTabs_3/gemPack_3/btnBuyGems_3", "wait 0.1");
        // The expected 2900 is gem pack 3's 2500 on top of 400 gems.
        Assert.Equal(400 + 2500, Gem);
        Assert.True(ShopGemSaleOffMechanim.GetCurrentGemSaleOff().boughtOnCurrentDate);
        // After today's sale purchase the pack shows $19.99 and drops its sale icon.
        Assert.Equal("$19.99", Text(Shop + "shopTabs_3/gemPack_3/txtPriceShopGemNormals_3"));
        Assert.False(Active(Shop + "shopTabs_3/gemPack_3/iconSaleGems_3"));
    }

    [Fact]
    public void GemSaleTierStartsAtThreeAndDropsOnADayWithoutPurchase()
    {
        TestScene.Fresh();
        // A new player starts at tier 3, both in memory and in the saved record.
        Assert.Equal(3, ShopGemSaleOffMechanim.GetCurrentGemSaleOff().currentIndexOfGem);
        Assert.Equal(3, SaveLoadHandler.Load<ShopGemSaleOffImp>("CurrentGemSaleOff").currentIndexOfGem);
        // A save from yesterday with no purchase at tier 3 yields tier 2; at tier 1 it stays 1.
        SaveLoadHandler.Save("CurrentGemSaleOff", new ShopGemSaleOffImp(DateTime1945.Now.AddDays(-1), 3, false));
        Assert.Equal(2, ShopGemSaleOffMechanim.GetCurrentGemSaleOff().currentIndexOfGem);
        SaveLoadHandler.Save("CurrentGemSaleOff", new ShopGemSaleOffImp(DateTime1945.Now.AddDays(-1), 1, false));
        Assert.Equal(1, ShopGemSaleOffMechanim.GetCurrentGemSaleOff().currentIndexOfGem);
    }

    [Fact]
    public void SupplyAndRankOffersFollowTheirDays()
    {
        TestScene.Fresh();
        // A new player starts on SupplyPack_1, and buying it hides the supply pack.
        Assert.Equal((int)OfferKind.SupplyPack_1, SupplyOfferMechanim.GetSupplyOffer().currentIndexOfGem);
        SupplyOfferMechanim.BoughtSupplyOffer();
        Assert.False(SupplyOfferMechanim.IsShowSupplyPack());
        // Each case saves yesterday's state: bought on pack 1 advances to pack 2, not bought
        // stays, and bought on pack 3 stays on pack 3; every case shows again.
        foreach (var (kind, bought, next) in new[] { (OfferKind.SupplyPack_1, true, OfferKind.SupplyPack_2),
                     (OfferKind.SupplyPack_2, false, OfferKind.SupplyPack_2), (OfferKind.SupplyPack_3, true, OfferKind.SupplyPack_3) })
        {
            SaveLoadHandler.Save("CurrentSupplyOffer", new ShopGemSaleOffImp(DateTime1945.Now.AddDays(-1), (int)kind, bought));
            Assert.Equal((int)next, SupplyOfferMechanim.GetSupplyOffer().currentIndexOfGem);
            Assert.True(SupplyOfferMechanim.IsShowSupplyPack());
        }

        Assert.True(ShopHandler.Instance.IsSellingRankOffer());
        // A record for rank 0 sold four days ago stops the rank offer until pilotRank is raised to
        // 1, which moves the offer on to rank 1.
        ClientClassConverter.SetShopRankOffer(new ShopRankOfferInfoServer
            { currentRankSellInShop = 0, listRankBought = new(), lastSellDate = DateTime.Now.AddDays(-4).ToFileTime() });
        Assert.False(ShopHandler.Instance.IsSellingRankOffer());
        ClientClassConverter.SetUserInfoServer(new UserInfoServer { pilotRank = 1 });
        Assert.True(ShopHandler.Instance.IsSellingRankOffer());
        Assert.Equal(1, ServerClassConverter.GetShopRankOffer().currentRankSellInShop);
    }

    [Fact]
    public void ANewDayBringsNewModulesAndResetsTheAdsContainers()
    {
        Player(0, 100000);
        Run("open UI-PanelShop", "click " + Shop + "btnOpenTabShop_2", "wait 0.1", "click " + Lot + "0/btnBuyItem");
        // The ads claim is made directly on the handler, moving the index to 1.
        ShopHandler.Instance.ClaimAdsContainer();
        EngineLoop.Run(0.1f);
        Assert.Equal(1, ShopHandler.Instance.GetCurrentShopAdsIndex());
        var saved = JObject.Parse(PlayerPrefs.GetString("ShopDaily"));
        // Pushing the saved date back a day makes the rebuilt scene treat today as new.
        saved["date"] = DateTime1945.Now.Date.AddDays(-1);
        PlayerPrefs.SetString("ShopDaily", saved.ToString());

        EngineLoop.Reset();
        Scene.Build();
        int resets = 0;
        // Handlers are added after Build but before Step, so the resets raised in the first frame
        // are counted; each fires once.
        ShopHandler.Instance.OnResetShopAds += () => resets++;
        ShopHandler.Instance.OnResetShopModule += () => resets++;
        EngineLoop.Step();
        Assert.Equal(2, resets);
        Assert.Equal(0, ShopHandler.Instance.GetCurrentShopAdsIndex());
        Assert.All(ShopHandler.Instance.listItemModuleAircraftInShop.Values, lot => Assert.False(lot.IsBought));
    }
}
