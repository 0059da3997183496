using System;

/// <summary>
/// One booster: how many the player owns, its effect value and the two gem packs it is sold in
/// (numberOfBoostCanBuy[i] boosters for gemToBuy[i] gems).
/// </summary>
[Serializable]
public class BoostInfo
{
    public BoosterKind id;
    public int numberOfBoost;
    public int value;
    public int[] numberOfBoostCanBuy = new int[2];
    public int[] gemToBuy = new int[2];

    internal static string SaveKey(BoosterKind kind)
    {
        return "BoostInfo_" + kind;
    }

    /// <summary>
    /// Adds (or with a negative amount takes) boosters and saves.
    /// </summary>
    public void AddBoostNumber(int amount)
    {
        numberOfBoost += amount;
        Save();
    }

    public void Save()
    {
        SaveLoadHandler.Save(SaveKey(id), this);
        BoostHandler.Instance.SetDataForServer();
    }
}
