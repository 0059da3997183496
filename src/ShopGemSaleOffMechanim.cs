/*
 * Loads, creates and advances the saved gem sale under the key CurrentGemSaleOff. On first use it
 * saves a sale at index 3. On the first read of each new day it moves the index one step and
 * clears the bought flag. Marking a purchase sets that flag, which decides the direction of the
 * next day's move.
 */
using System;
using UnityEngine;

public class ShopGemSaleOffMechanim
{
    public static ShopGemSaleOffImp GetCurrentGemSaleOff()
    {
        ShopGemSaleOffImp shopGemSaleOff = null;
        if(!SaveLoadHandler.Exist("CurrentGemSaleOff"))
        {
          shopGemSaleOff = new ShopGemSaleOffImp(DateTime1945.Now, 3, false);
          SaveLoadHandler.Save("CurrentGemSaleOff", shopGemSaleOff);
        }
        else
        {
            shopGemSaleOff = SaveLoadHandler.Load<ShopGemSaleOffImp>("CurrentGemSaleOff");
            // update date info
            if (shopGemSaleOff.currentDate.Date != DateTime1945.Now.Date)
            {
                // handle random change percentage chance
                int randomValue = UnityEngine.Random.Range(1, 101);
                // Range(1, 101) gives 1 to 100, so 80 percent of draws allow a rise. The index
                // goes up only if the last day's sale was bought and the draw allows it; otherwise
                // it goes down. For example, index 5 bought with a roll of 50 gives 6, which the
                // check below pulls back to 5.
                bool allowUp = randomValue > 20;
                int newIndex = shopGemSaleOff.boughtOnCurrentDate && allowUp ? shopGemSaleOff.currentIndexOfGem + 1 : shopGemSaleOff.currentIndexOfGem-1;
                if(newIndex < 1)
                {
                    newIndex++;
                }
                if(newIndex > 5)
                {
                    newIndex--;
                }
                shopGemSaleOff = new ShopGemSaleOffImp(DateTime1945.Now, newIndex, false);
                SaveLoadHandler.Save("CurrentGemSaleOff", shopGemSaleOff);
            }
        }
        return shopGemSaleOff;
    }

    public static void BoughtGemSaleOff()
    {
        // Expects the record that GetCurrentGemSaleOff saves, and writes it back only the first
        // time the flag changes for that day.
        ShopGemSaleOffImp shopGemSaleOff = SaveLoadHandler.Load<ShopGemSaleOffImp>("CurrentGemSaleOff");
        if(!shopGemSaleOff.boughtOnCurrentDate)
        {
            shopGemSaleOff.boughtOnCurrentDate = true;
            SaveLoadHandler.Save("CurrentGemSaleOff", shopGemSaleOff);
        }
    }
}
