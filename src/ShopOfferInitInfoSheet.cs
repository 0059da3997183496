using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The store-bought offers, keyed by OfferKind name: original and sale products and what a
/// purchase gives.
/// </summary>
public class ShopOfferInitInfoSheet
{
    public string id;
    public string productID;
    public string productIDSale;
    public Dictionary<GameUnit, int> rewards;

    private static Dictionary<string, ShopOfferInitInfoSheet> rows;

    public static ShopOfferInitInfoSheet Get(string id)
    {
        if (rows == null)
        {
            rows = JsonConvert.DeserializeObject<List<ShopOfferInitInfoSheet>>(Resources.Load<TextAsset>("ShopOfferInitInfoSheet").text)
                .ToDictionary(row => row.id);
        }
        return rows[id];
    }
}
