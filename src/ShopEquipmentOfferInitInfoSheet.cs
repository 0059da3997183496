using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The five-star equipment packs, one row an offer (id is an OfferKind name): the aircraft,
/// wingman and device it gives, chests, gold, gems and its two store products.
/// </summary>
public class ShopEquipmentOfferInitInfoSheet
{
    public string id;
    public string aircraftKind;
    public string wingmanKind;
    public string deviceKind;
    public string[] chestKind;
    public int[] amountChest;
    public int gold;
    public int gem;
    public string packageOriginalID;
    public string packageSaleID;

    private static Dictionary<int, ShopEquipmentOfferInitInfoSheet> rows;

    /// <summary>
    /// Rows by their index in the data file.
    /// </summary>
    public static Dictionary<int, ShopEquipmentOfferInitInfoSheet> GetDictionary()
    {
        if (rows == null)
        {
            rows = JsonConvert.DeserializeObject<List<ShopEquipmentOfferInitInfoSheet>>(Resources.Load<TextAsset>("ShopEquipmentOfferInitInfoSheet").text)
                .Select((row, index) => (row, index)).ToDictionary(pair => pair.index, pair => pair.row);
        }
        return rows;
    }

    public static ShopEquipmentOfferInitInfoSheet Get(int index)
    {
        return GetDictionary()[index];
    }
}
