// The shop's part of the menu scene: the screen "UI-PanelShop" (a Popup with PanelShop) and its four
// tabs (offers, supply containers, modules, gems and gold) with their popups, the offers' popups
// (UIOfferManager), the menu's navigation bar whose first dot is the shop's, and ShopHandler.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    public static PanelShop Shop;

    static partial void BuildShop(Transform root)
    {
        SceneFiller.Create<ShopHandler>("ShopHandler", root);
        SceneFiller.Create<NavigationTabMenu>("NavigationTabMenu", root, new Dictionary<string, int> { { "redDots", 1 } });
        var offers = SceneFiller.Create<UIOfferManager>("UIOfferManager", root);
        foreach (var popup in new[] { offers.popupStarterPack, offers.popupOfferEventMerryChristmas, offers.popupOfferPremium,
                     offers.popupOfferSupplyPack, offers.popupOfferEventHoliFestival, offers.popupAirmanSupplyPack, offers.popupFiveStarPack })
        {
            ShopCloseButton(popup);
        }

        int gems = ShopWrapper.GetListItemGemInShop().Count, golds = ShopWrapper.GetListItemExchangeGemToGold().Count;
        Shop = SceneFiller.Create<PanelShop>("UI-PanelShop", root, new Dictionary<string, int>
        {
            { "redDotNotifyTabShops", 4 }, { "btnOpenTabShop", 4 }, { "shopTabs", 4 }, { "tabSelecteds", 4 }, { "uiOffers", 7 },
            { "containerSupplyAds", 3 }, { "txtPriceContainerSupplys", 3 }, { "btnOpenPopupContainerSupplys", 3 },
            { "txtPricePopupContainerSupplys", 3 }, { "popupContainerSupplys", 3 },
            { "itemShopAircraftModules", ShopHandler.LotsPerType }, { "itemShopWingmanModules", ShopHandler.LotsPerType },
            { "itemShopDeiviceModules", ShopHandler.LotsPerType },
            { "boxShopGems", gems }, { "iconSaleGems", gems }, { "txtValueShopGemNormals", gems }, { "txtPriceShopGemNormals", gems },
            { "btnBuyGems", gems }, { "boxShopGolds", golds }, { "txtValueShopGoldNormals", golds }, { "txtPriceShopGoldNormals", golds },
            { "btnBuyGold", golds }
        });
        Shop.gameObject.AddComponent<Popup>();
        Transform[] tabs = System.Array.ConvertAll(Shop.shopTabs, tab => tab.transform);

        // Tab bar: each tab button holds its selected look and its red dot.
        for (int i = 0; i < 4; i++)
        {
            Shop.navTabSelect.tabSelecteds[i].transform.SetParent(Shop.btnOpenTabShop[i].transform);
            Shop.redDotNotifyTabShops[i].transform.SetParent(Shop.btnOpenTabShop[i].transform);
        }

        // Offers: one card each, holding its popup button, its sale price and its price group (the price button and
        // the original price); the five-star card's price group has five variant children after its price button.
        foreach (var offer in Shop.uiOffers)
        {
            var card = offer.btnPriceOffer.transform.parent;
            card.SetParent(tabs[0]);
            var priceGroup = new GameObject("priceGroup").transform;
            priceGroup.SetParent(card);
            offer.btnPriceOffer.transform.SetParent(priceGroup);
            offer.txtPriceOriginal.transform.SetParent(priceGroup);
        }
        var fiveStar = Shop.uiOffers[6];
        for (int i = 1; i <= 5; i++)
        {
            new GameObject("variant_" + i).transform.SetParent(fiveStar.btnPriceOffer.transform.parent);
        }
        foreach (Component part in new Component[] { fiveStar.btnOpenPopup, fiveStar.txtPriceOriginal, fiveStar.txtPriceSale })
        {
            part.transform.SetParent(part.transform.parent);
        }

        // Supply: the ads containers (each clock writes on its container's timer text) and their popup with the
        // claim button; the gem containers, each with its popup and buy button.
        for (int i = 0; i < Shop.containerSupplyAds.Length; i++)
        {
            var ads = Shop.containerSupplyAds[i];
            ads.btnOpenContainerSupplyAds.transform.parent.SetParent(tabs[1]);
            Object.Destroy(ads.clockContainer.txtTime.gameObject);
            ads.clockContainer.txtTime = ads.txtTimerContainerSupplyAds;
            ads.clockContainer.saveKey = "ClockContainerAds_" + i;
        }
        Shop.btnWatchClaimContainerInPopup.transform.SetParent(Shop.popupContainerAds.transform);
        Shop.btnWatchClaimContainerInPopup.AddComponent<Button>().onClick.AddListener(Shop.ClaimContainerSupplyAds);
        ShopCloseButton(Shop.popupContainerAds);
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            var container = new GameObject("containerSupply_" + i).transform;
            container.SetParent(tabs[1]);
            Shop.btnOpenPopupContainerSupplys[i].transform.SetParent(container);
            Shop.txtPriceContainerSupplys[i].transform.SetParent(container);
            var popup = Shop.popupContainerSupplys[i];
            Shop.txtPricePopupContainerSupplys[i].transform.SetParent(popup.transform);
            var btnBuy = new GameObject("btnBuy").AddComponent<Button>();
            btnBuy.transform.SetParent(popup.transform);
            btnBuy.onClick.AddListener(() => Shop.BuyContainerSupply(index));
            ShopCloseButton(popup);
        }

        // Modules: the reset clock and the lots; each lot's icon is also a button.
        Shop.clockTimerModule.transform.SetParent(tabs[2]);
        foreach (var lots in new[] { Shop.itemShopAircraftModules, Shop.itemShopWingmanModules, Shop.itemShopDeiviceModules })
        {
            foreach (var lot in lots)
            {
                lot.transform.SetParent(tabs[2]);
                lot.imgIconItem.gameObject.AddComponent<Button>();
            }
        }

        // Gems and gold: one box a pack with its sale mark, amount, price and buy button.
        for (int i = 0; i < gems; i++)
        {
            ShopPack(tabs[3], "gemPack_" + i, Shop.boxShopGems[i].boxShop, Shop.iconSaleGems[i].transform,
                Shop.txtValueShopGemNormals[i], Shop.txtPriceShopGemNormals[i], Shop.btnBuyGems[i]);
        }
        for (int i = 0; i < golds; i++)
        {
            ShopPack(tabs[3], "goldPack_" + i, Shop.boxShopGolds[i].boxShop, Shop.txtValueShopGoldNormals[i],
                Shop.txtPriceShopGoldNormals[i], Shop.btnBuyGold[i]);
        }

        // Not enough gold or gems: its texts and its button inside the popup.
        foreach (Component part in new Component[] { Shop.txtTitlePopupNotEnough, Shop.txtDescriptionPopupNotEnough, Shop.btnOpenShopNot })
        {
            part.transform.SetParent(Shop.popupNotEnough.transform);
        }
        Shop.popupNotEnough.gameObject.SetActive(false);
        Shop.gameObject.SetActive(false);
    }

    /// <summary>A "btnClose" in the popup that goes back, and the popup left closed.</summary>
    static void ShopCloseButton(Popup popup)
    {
        AddButton("btnClose", popup.transform, () => ZUIManager.Instance.Back());
        popup.gameObject.SetActive(false);
    }

    static void ShopPack(Transform tab, string name, params Component[] parts)
    {
        var pack = new GameObject(name).transform;
        pack.SetParent(tab);
        foreach (var part in parts)
        {
            part.transform.SetParent(pack);
        }
    }
}
