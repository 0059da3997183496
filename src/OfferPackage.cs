using System;
using MoreMountains.Tools;

/// <summary>
/// A store-bought offer of ShopOfferInitInfoSheet and whether it was bought, saved under
/// SaveKey + kind.
/// </summary>
[Serializable]
public class OfferPackage
{
    public const string SaveKey = "OfferPackage_";

    public OfferKind kind;
    public OfferPackageState state;

    private ShopOfferInitInfoSheet Row
    {
        get
        {
            return ShopOfferInitInfoSheet.Get(kind.ToString());
        }
    }

    public string GetPrice()
    {
        return Singleton<IAPController>.Instance.GetLocalizePrice(Row.productID);
    }

    public string GetSalePrice()
    {
        return Singleton<IAPController>.Instance.GetLocalizePrice(Row.productIDSale);
    }

    /// <summary>
    /// Buys the sale product; once paid, grants the row's rewards, saves Bought, then runs onBought.
    /// </summary>
    public void Buy(Action onBought)
    {
        Singleton<ShopHandler>.Instance.BuyInStore(Row.productIDSale, () =>
        {
            Singleton<ShopHandler>.Instance.GrantRewards(Row.rewards);
            state = OfferPackageState.Bought;
            SaveLoadHandler.Save(SaveKey + kind, this);
            if (onBought != null)
            {
                onBought();
            }
        });
    }
}
