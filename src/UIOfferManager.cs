using System;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offers' popups. Each shows its prices and buys through the store: an unpaid purchase gives
/// nothing; a paid one gives the offer, closes the popup and runs the caller's onBought. The airman
/// rank pack is paid in gems instead. A sold popup shows SOLD and its buy button is off.
/// </summary>
public class UIOfferManager : Singleton<UIOfferManager>
{
    public class PopupOffer : Popup
    {
        public TextMeshProUGUI txtPriceOriginal;
        public TextMeshProUGUI txtPriceSale;
        public Button btnBuy;
    }

    private const string PremiumKey = "PremiumStatusSubscription";

    public PopupOffer popupStarterPack;
    public PopupOffer popupOfferEventMerryChristmas;
    public PopupOffer popupOfferPremium;
    public PopupOffer popupOfferSupplyPack;
    public PopupOffer popupOfferEventHoliFestival;
    public PopupOffer popupAirmanSupplyPack;
    public PopupOffer popupFiveStarPack;

    public void ShowPopupStarterPack(string priceOriginal, string priceSale, bool isSold, Action onBought)
    {
        ShowPopup(popupStarterPack, priceOriginal, priceSale, isSold, () =>
            Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.StarterPack).Buy(Bought(onBought)));
    }

    public void ShowPopupOfferEventMerryChristmas()
    {
        ShowPopupEvent(popupOfferEventMerryChristmas, Singleton<XmasEventManager>.Instance.GetOffer().Value);
    }

    public void ShowPopupOfferEventHoliFestival()
    {
        ShowPopupEvent(popupOfferEventHoliFestival, Singleton<CombatEventManager>.Instance.GetOffer().Value);
    }

    /// <summary>
    /// A paid purchase starts the premium subscription.
    /// </summary>
    public void ShowPopupOfferPremium(string priceOriginal, string priceSale, bool isSold, Action onBought)
    {
        ShowPopup(popupOfferPremium, priceOriginal, priceSale, isSold, () =>
            Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.PremiumStatus).Buy(Bought(() =>
            {
                SubscriptionOfferWrapper.StartSubscription(PremiumKey, OfferKind.PremiumStatus);
                if (onBought != null)
                {
                    onBought();
                }
            })));
    }

    /// <summary>
    /// A paid purchase ends today's supply pack.
    /// </summary>
    public void ShowPopupOfferSupplyPack(string priceOriginal, string priceSale, bool isSold, Action onBought)
    {
        ShowPopup(popupOfferSupplyPack, priceOriginal, priceSale, isSold, () =>
            Singleton<ShopHandler>.Instance.GetOfferInfo((OfferKind)SupplyOfferMechanim.GetSupplyOffer().currentIndexOfGem).Buy(Bought(() =>
            {
                SupplyOfferMechanim.BoughtSupplyOffer();
                if (onBought != null)
                {
                    onBought();
                }
            })));
    }

    /// <summary>
    /// Paid in gems; when they are short the shop's not-enough popup leads to the gem tab.
    /// </summary>
    public void ShowPopupAirmanSupplyPack(string priceOriginal, string priceSale, bool isSold, Action onBought)
    {
        ShowPopup(popupAirmanSupplyPack, priceOriginal, priceSale, isSold, () =>
        {
            if (Singleton<ShopHandler>.Instance.BuyRankOffer())
            {
                Bought(onBought).Invoke();
            }
            else
            {
                FindObjectOfType<PanelShop>().OpenPopupNotEnough(GameUnit.Gem, 2);
            }
        });
    }

    public void ShowPopupFiveStarPack(string priceOriginal, string priceSale, bool isSold, Action onBought)
    {
        ShowPopup(popupFiveStarPack, priceOriginal, priceSale, isSold, () =>
            Singleton<ShopHandler>.Instance.BuyFiveStarOffer(Bought(onBought)));
    }

    /// <summary>
    /// An event pack is priced from its row and can be bought once.
    /// </summary>
    private void ShowPopupEvent(PopupOffer popup, OfferKind kind)
    {
        OfferPackage offer = Singleton<ShopHandler>.Instance.GetOfferInfo(kind);
        ShowPopup(popup, offer.GetPrice(), offer.GetSalePrice(), offer.state == OfferPackageState.Bought, () => offer.Buy(Bought(null)));
    }

    private void ShowPopup(PopupOffer popup, string priceOriginal, string priceSale, bool isSold, Action buy)
    {
        ZUIManager.Instance.OpenPopup(popup);
        popup.txtPriceOriginal.SetText(priceOriginal);
        popup.txtPriceSale.SetText(priceSale);
        popup.btnBuy.interactable = !isSold;
        popup.btnBuy.onClick.RemoveAllListeners();
        popup.btnBuy.onClick.AddListener(() => buy());
    }

    /// <summary>
    /// After a purchase: the popup closes, then the caller's completion runs.
    /// </summary>
    private static Action Bought(Action onBought)
    {
        return () =>
        {
            ZUIManager.Instance.Back();
            if (onBought != null)
            {
                onBought();
            }
        };
    }
}
