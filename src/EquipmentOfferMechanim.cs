/*
 * Looks up equipment offer rows in ShopEquipmentOfferInitInfoSheet and turns their string fields
 * into enum values, rewards and localized prices. Methods taking an OfferKind scan the rows in
 * index order and compare the enum's name with each row's id string, so the first matching row
 * wins. Methods taking an int index read that row directly. Enum values come from Enum.Parse on
 * sheet strings, which throws ArgumentException when a string names no member of the target enum.
 * When no row matches, each lookup by kind returns a fixed default.
 */
using System;
using System.Collections.Generic;

public class EquipmentOfferMechanim
{
    /// <summary>
    /// The row count of the offer sheet, used as the loop bound by every lookup by kind below.
    /// </summary>
    public static int GetNumberOfOfferFiveStar()
    {
		return ShopEquipmentOfferInitInfoSheet.GetDictionary().Count;
    }

    /// <summary>
    /// Converts the id string of the row at index into an OfferKind; an id that is not an OfferKind
    /// name makes Enum.Parse throw.
    /// </summary>
    public static OfferKind GetOfferID(int index)
    {
        return (OfferKind)Enum.Parse(typeof(OfferKind), ShopEquipmentOfferInitInfoSheet.Get(index).id);
    }

    public static AircraftKind GetAircraftKind(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return (AircraftKind)Enum.Parse(typeof(AircraftKind), ShopEquipmentOfferInitInfoSheet.Get(i).aircraftKind);
            }
        }
        // No row has this kind's id, so a fixed aircraft is returned instead of an error; the
        // wingman and device lookups below do the same with their own defaults.
        return AircraftKind.BoeingP26Peashooter;
    }

    public static AircraftKind GetAircraftKind(int index)
    {
        return (AircraftKind)Enum.Parse(typeof(AircraftKind), ShopEquipmentOfferInitInfoSheet.Get(index).aircraftKind);
    }

    public static WingmanKind GetListWingmanKind(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return (WingmanKind)Enum.Parse(typeof(WingmanKind), ShopEquipmentOfferInitInfoSheet.Get(i).wingmanKind);
            }
        }
        return WingmanKind.P47Thunderbolt;
    }

    public static WingmanKind GetListWingmanKind(int index)
    {
        return (WingmanKind)Enum.Parse(typeof(WingmanKind), ShopEquipmentOfferInitInfoSheet.Get(index).wingmanKind);
    }

    public static DeviceKind GetListDeviceKind(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return (DeviceKind)Enum.Parse(typeof(DeviceKind), ShopEquipmentOfferInitInfoSheet.Get(i).deviceKind);
            }
        }
        return DeviceKind.B52;
    }

    public static DeviceKind GetListDeviceKind(int index)
    {
        return (DeviceKind)Enum.Parse(typeof(DeviceKind), ShopEquipmentOfferInitInfoSheet.Get(index).deviceKind);
    }

    /// <summary>
    /// Builds a chest-kind-to-count map from the matching row, pairing chestKind[j] with
    /// amountChest[j]. The loop is bounded by amountChest's length, so chestKind needs at least as
    /// many entries, and a repeated chest kind makes Dictionary.Add throw. An unmatched kind yields
    /// an empty dictionary.
    /// </summary>
    public static Dictionary<ChestKind, int> GetListChestReward(OfferKind kind)
    {
        Dictionary<ChestKind, int> dictionaryChest = new Dictionary<ChestKind, int>();
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                for (int j = 0; j < ShopEquipmentOfferInitInfoSheet.Get(i).amountChest.Length; j++)
                {
                    dictionaryChest.Add((ChestKind)Enum.Parse(typeof(ChestKind), ShopEquipmentOfferInitInfoSheet.Get(i).chestKind[j]), ShopEquipmentOfferInitInfoSheet.Get(i).amountChest[j]);
                }
                // Stops after the first matching row, so a later row with the same id adds
                // nothing.
                break;
            }
        }
        return dictionaryChest;
    }

    public static int GetGold(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return ShopEquipmentOfferInitInfoSheet.Get(i).gold;
            }
        }
        // Zero gold when the kind has no row; GetGem below also returns zero in that case.
        return 0;
    }

    public static int GetGem(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return ShopEquipmentOfferInitInfoSheet.Get(i).gem;
            }
        }
        return 0;
    }

    public static string GetPriceOriginal(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                // Turns the row's original package id into a price string through the IAP
                // controller. The sale variant below does the same with packageSaleID, and both
                // return an empty string for an unmatched kind.
                return IAPController.Instance.GetLocalizePrice(ShopEquipmentOfferInitInfoSheet.Get(i).packageOriginalID);
            }
        }
        return string.Empty;
    }

    public static string GetPriceSale(OfferKind kind)
    {
        int numberOfOffer = GetNumberOfOfferFiveStar();
        for (int i = 0; i < numberOfOffer; i++)
        {
            if (kind.ToString().Equals(ShopEquipmentOfferInitInfoSheet.Get(i).id))
            {
                return IAPController.Instance.GetLocalizePrice(ShopEquipmentOfferInitInfoSheet.Get(i).packageSaleID);
            }
        }
        return string.Empty;
    }
}
