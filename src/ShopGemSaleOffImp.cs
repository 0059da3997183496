/*
 * Saved daily gem-sale state: its day, a tier index from 1 to 5, and whether it was bought that
 * day.
 */
using System;

public class ShopGemSaleOffImp
{
    public DateTime currentDate;
    public bool boughtOnCurrentDate;
    public int currentIndexOfGem;     // 1 2 3 4 5
   

    public ShopGemSaleOffImp(DateTime date, int index, bool bought = false)
    {
        currentDate = date;
        currentIndexOfGem = index;
        boughtOnCurrentDate = bought;
    }
}
