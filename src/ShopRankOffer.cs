using System;
using System.Collections.Generic;

/// <summary>
/// The airman rank pack on sale: the pilot rank it is for, the ranks whose pack was bought and the
/// day the current one went on sale. -1 means no rank has been put on sale yet.
/// </summary>
[Serializable]
public class ShopRankOffer
{
    public int currentRankSellInShop = -1;
    public List<int> listRankBought = new List<int>();
    public DateTime lastSellDate;
}
