using System;
using System.Collections.Generic;

/// <summary>
/// One supply container: its gem price (0 for the ads containers) and what it gives.
/// </summary>
[Serializable]
public class ItemComboInShop
{
    public int GemToBuy;
    public Dictionary<GameUnit, int> rewards;
}
