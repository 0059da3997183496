using System;

/// <summary>
/// A lot of modules the shop sells today for one aircraft, wingman or device.
/// </summary>
[Serializable]
public class ItemModule
{
    public int NumberOfModule;
    public int GoldToBuy;
    public bool IsBought;
}
