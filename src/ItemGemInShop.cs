using System;

/// <summary>
/// One gem pack of the gem and gold tab: the gems it gives. Its store products are the same row
/// of ShopGemSheet.
/// </summary>
[Serializable]
public class ItemGemInShop
{
    public int Gem;
}
