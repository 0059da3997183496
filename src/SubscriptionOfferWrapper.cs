using System;
using MoreMountains.Tools;

/// <summary>
/// Reads and starts subscriptions; their prices are the offer's rows of ShopOfferInitInfoSheet.
/// </summary>
public static class SubscriptionOfferWrapper
{
    private const int SubscriptionDays = 30;

    /// <summary>
    /// The saved subscription, or null when none was ever saved under the key.
    /// </summary>
    public static SubscriptionOffer GetSubscriptionOfferInfo(string key)
    {
        return SaveLoadHandler.Load<SubscriptionOffer>(key);
    }

    public static bool IsInSubscription(string key)
    {
        SubscriptionOffer offer = GetSubscriptionOfferInfo(key);
        return offer != null && offer.endDate > DateTime1945.Now;
    }

    public static string GetPrice(OfferKind kind)
    {
        return Singleton<ShopHandler>.Instance.GetOfferInfo(kind).GetPrice();
    }

    public static string GetSalePrice(OfferKind kind)
    {
        return Singleton<ShopHandler>.Instance.GetOfferInfo(kind).GetSalePrice();
    }

    /// <summary>
    /// Starts (or restarts) the subscription for SubscriptionDays from now; its perk days count from now too.
    /// </summary>
    public static void StartSubscription(string key, OfferKind kind)
    {
        DateTime now = DateTime1945.Now;
        SubscriptionOffer offer = new SubscriptionOffer { key = key, id = kind, freeEmergencyDate = now, plusAdvancedTechDate = now, plusGemDate = now };
        offer.SetEndDate(now.AddDays(SubscriptionDays));
        SaveLoadHandler.Save(key, offer);
    }
}
