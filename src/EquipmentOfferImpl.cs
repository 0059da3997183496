/*
 * Holds one offer's kind, the day it was created, and whether it was bought.
 */
using System;

public class EquipmentOfferImpl
{
    public OfferKind kind;
    public DateTime currentDate;
    public bool isBought;

    public EquipmentOfferImpl(OfferKind kind)
    {
        this.kind = kind;
        currentDate = DateTime1945.Now.Date;
        isBought = false;
    }
}
