/*
 * The lists are read lazily. The first call to any getter parses the text asset once with Json.NET
 * into a single Data object, and later calls return those same list objects. Any change a caller
 * makes to a list therefore lasts for the rest of the session.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The shop's fixed lists from the data file "ShopWrapper": gem packs, gold packs, and the gem and
/// ads supply containers.
/// </summary>
public static class ShopWrapper
{
    private class Data
    {
        public List<ItemGemInShop> gems;
        public List<ItemExchangeGemToGold> golds;
        public List<ItemComboInShop> combos;
        public List<ItemComboInShop> adsContainers;
    }

    private static Data data;

    private static Data Sheet
    {
        get
        {
            // Json.NET fills Data's fields by name, so each field name must match a key in the
            // asset; a missing key leaves that list null.
            if (data == null)
            {
                data = JsonConvert.DeserializeObject<Data>(Resources.Load<TextAsset>("ShopWrapper").text);
            }
            return data;
        }
    }

    public static List<ItemGemInShop> GetListItemGemInShop()
    {
        return Sheet.gems;
    }

    public static List<ItemExchangeGemToGold> GetListItemExchangeGemToGold()
    {
        return Sheet.golds;
    }

    public static List<ItemComboInShop> GetListItemComboInShop()
    {
        return Sheet.combos;
    }

    public static List<ItemComboInShop> GetListItemAdsContainer()
    {
        return Sheet.adsContainers;
    }
}
