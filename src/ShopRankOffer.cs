using System;
using System.Collections.Generic;

/// <summary>
/// The airman rank pack on sale: the pilot rank it is for, the ranks whose pack was bought and the
/// day the current one went on sale. Until a rank is put on sale the rank is -1 and the date is
/// file time 0, so the server form can carry it.
/// </summary>
[Serializable]
public class ShopRankOffer
{
    public int currentRankSellInShop = -1;
    public List<int> listRankBought = new List<int>();
    public DateTime lastSellDate = DateTime.FromFileTime(0);
}
