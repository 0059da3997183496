using System;
using System.Collections.Generic;

/// <summary>
/// The shop's rank offer on the server; lastSellDate is a Windows file time.
/// </summary>
[Serializable]
public class ShopRankOfferInfoServer
{
	public int currentRankSellInShop;
	public List<int> listRankBought;
	public long lastSellDate;
}
