using System;

/// <summary>
/// One gold pack of the gem and gold tab: Gold bought for Gem.
/// </summary>
[Serializable]
public class ItemExchangeGemToGold
{
    public int Gem;
    public int Gold;
}
