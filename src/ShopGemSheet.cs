using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Store products of the gem packs, one row a slot: the normal one and the one sold while the
/// slot is today's sale tier.
/// </summary>
public class ShopGemSheet
{
    public string packageName;
    public string packageNameSaleOff;

    private static List<ShopGemSheet> rows;

    public static ShopGemSheet Get(int index)
    {
        if (rows == null)
        {
            rows = JsonConvert.DeserializeObject<List<ShopGemSheet>>(Resources.Load<TextAsset>("ShopGemSheet").text);
        }
        return rows[index];
    }
}
