using System;

/// <summary>
/// The daily supply pack of the offers tab. Its record is a ShopGemSaleOffImp whose
/// currentIndexOfGem holds the pack's OfferKind value (SupplyPack_1..3), saved under
/// "CurrentSupplyOffer".
/// </summary>
public class SupplyOfferMechanim
{
    private const string SaveKey = "CurrentSupplyOffer";

    /// <summary>
    /// Today's pack. A new day starts unbought with the next bigger pack if the last one was bought,
    /// else the same pack; the first is SupplyPack_1 and SupplyPack_3 stays on top.
    /// </summary>
    public static ShopGemSaleOffImp GetSupplyOffer()
    {
        ShopGemSaleOffImp offer = SaveLoadHandler.Load<ShopGemSaleOffImp>(SaveKey);
        if (offer == null || offer.currentDate.Date != DateTime1945.Now.Date)
        {
            int kind = (int)OfferKind.SupplyPack_1;
            if (offer != null)
            {
                kind = offer.boughtOnCurrentDate ? Math.Min(offer.currentIndexOfGem + 1, (int)OfferKind.SupplyPack_3) : offer.currentIndexOfGem;
            }
            offer = new ShopGemSaleOffImp(DateTime1945.Now, kind, false);
            SaveLoadHandler.Save(SaveKey, offer);
        }
        return offer;
    }

    /// <summary>
    /// The pack is on sale until it is bought that day.
    /// </summary>
    public static bool IsShowSupplyPack()
    {
        return !GetSupplyOffer().boughtOnCurrentDate;
    }

    public static void BoughtSupplyOffer()
    {
        ShopGemSaleOffImp offer = GetSupplyOffer();
        offer.boughtOnCurrentDate = true;
        SaveLoadHandler.Save(SaveKey, offer);
    }
}
