// Stands in for the game's IAPController (the app store's in-app purchases): a small price table; no purchase is ever paid.
using System;
using System.Collections.Generic;
using MoreMountains.Tools;

public class IAPController : Singleton<IAPController>
{
    /// <summary>The store's price per product id (the ids in the shop sheets under src/Resources).</summary>
    static readonly Dictionary<string, string> prices = new Dictionary<string, string>
    {
        ["starter_pack"] = "$9.99", ["starter_pack_sale"] = "$4.99",
        ["premium_status"] = "$14.99", ["premium_status_sale"] = "$7.99",
        ["event_merry_christmas"] = "$19.99", ["event_merry_christmas_sale"] = "$9.99",
        ["event_holi_festival"] = "$19.99", ["event_holi_festival_sale"] = "$9.99",
        ["supply_pack_1"] = "$2.99", ["supply_pack_1_sale"] = "$1.99",
        ["supply_pack_2"] = "$5.99", ["supply_pack_2_sale"] = "$3.99",
        ["supply_pack_3"] = "$11.99", ["supply_pack_3_sale"] = "$7.99",
        ["five_star_1"] = "$29.99", ["five_star_1_sale"] = "$14.99",
        ["five_star_2"] = "$39.99", ["five_star_2_sale"] = "$19.99",
        ["five_star_3"] = "$49.99", ["five_star_3_sale"] = "$24.99",
        ["five_star_4"] = "$59.99", ["five_star_4_sale"] = "$29.99",
        ["gem_pack_1"] = "$0.99", ["gem_pack_1_sale"] = "$0.49",
        ["gem_pack_2"] = "$4.99", ["gem_pack_2_sale"] = "$2.49",
        ["gem_pack_3"] = "$9.99", ["gem_pack_3_sale"] = "$4.99",
        ["gem_pack_4"] = "$19.99", ["gem_pack_4_sale"] = "$9.99",
        ["gem_pack_5"] = "$49.99", ["gem_pack_5_sale"] = "$24.99",
        ["gem_pack_6"] = "$99.99", ["gem_pack_6_sale"] = "$49.99",
    };

    /// <summary>The store's price string for the product; an unknown product shows its id.</summary>
    public string GetLocalizePrice(string productId) => prices.TryGetValue(productId, out var price) ? price : productId;

    /// <summary>Asks the store to charge the product; onDone gets whether it was paid.</summary>
    public void BuyProduct(string productId, Action<bool> onDone) => onDone(Charge(productId));

    /// <summary>No store here, so nothing is paid; only a test subclass overrides this.</summary>
    protected virtual bool Charge(string productId) => false;
}
