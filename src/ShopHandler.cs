using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// The shop's rules and saved state: today's module lots and ads containers (renewed each day),
/// the gem, gold and supply purchases, the offers, the five-star pack and the airman rank pack.
/// </summary>
public class ShopHandler : Singleton<ShopHandler>
{
    [Serializable]
    private class DailyShop
    {
        public DateTime date;
        public int adsIndex;
        public Dictionary<AircraftKind, ItemModule> aircraft;
        public Dictionary<WingmanKind, ItemModule> wingman;
        public Dictionary<DeviceKind, ItemModule> device;
    }

    private const string KeyDailyShop = "ShopDaily";
    private const string KeyShopRankOffer = "ShopRankOffer";
    private const string KeyFiveStarOffer = "FiveStarOffer";
    /// <summary>
    /// Kinds sold a day for each equipment type; a lot holds 5 to 10 modules.
    /// </summary>
    public const int LotsPerType = 2;
    /// <summary>
    /// A lot's gold price for each of its modules.
    /// </summary>
    private const int GoldPerModule = 150;
    /// <summary>
    /// Days the airman pack of a newly reached rank stays on sale.
    /// </summary>
    private const int RankOfferDays = 3;

    /// <summary>
    /// The supply container index bought with gems (0..2), or 3 for an ads container.
    /// </summary>
    public event Action<int> OnBuyComboCompleted;
    public event Action OnResetShopAds;
    public event Action OnResetShopModule;
    public event Action OnBuyShopGemSaleOff;

    private DailyShop daily;
    private ShopRankOffer shopRankOffer;

    private DailyShop Daily
    {
        get
        {
            CheckNewDay();
            return daily;
        }
    }

    public Dictionary<AircraftKind, ItemModule> listItemModuleAircraftInShop
    {
        get
        {
            return Daily.aircraft;
        }
    }
    public Dictionary<WingmanKind, ItemModule> listItemModuleWingmanInShop
    {
        get
        {
            return Daily.wingman;
        }
    }
    public Dictionary<DeviceKind, ItemModule> listItemModuleDeviceInShop
    {
        get
        {
            return Daily.device;
        }
    }

    public ShopRankOffer ShopRankOffer
    {
        get
        {
            if (shopRankOffer == null)
            {
                shopRankOffer = SaveLoadHandler.Load<ShopRankOffer>(KeyShopRankOffer) ?? new ShopRankOffer();
            }
            return shopRankOffer;
        }
    }

    /// <summary>
    /// Today's five-star pack: the sheet's offers take turns by day of the year.
    /// </summary>
    public EquipmentOfferImpl FiveStarOffer
    {
        get
        {
            EquipmentOfferImpl offer = SaveLoadHandler.Load<EquipmentOfferImpl>(KeyFiveStarOffer);
            if (offer == null || offer.currentDate != DateTime1945.Now.Date)
            {
                offer = new EquipmentOfferImpl(EquipmentOfferMechanim.GetOfferID(DateTime1945.Now.DayOfYear % EquipmentOfferMechanim.GetNumberOfOfferFiveStar()));
                SaveLoadHandler.Save(KeyFiveStarOffer, offer);
            }
            return offer;
        }
    }

    /// <summary>
    /// Checked every frame, so midnight renews the day's state while the menu is open.
    /// </summary>
    private void Update()
    {
        CheckNewDay();
    }

    /// <summary>
    /// A saved state from an earlier day (or none) gives new module lots and the first ads container;
    /// OnResetShopAds and OnResetShopModule are raised.
    /// </summary>
    private void CheckNewDay()
    {
        if (daily == null)
        {
            daily = SaveLoadHandler.Load<DailyShop>(KeyDailyShop);
        }
        if (daily != null && daily.date == DateTime1945.Now.Date)
        {
            return;
        }
        daily = new DailyShop
        {
            date = DateTime1945.Now.Date,
            aircraft = NewLots(AircraftHandler.Instance.GetListAfterSort().Select(info => info.id)),
            wingman = NewLots(WingmanHandler.Instance.GetListAfterSort().Select(info => info.id)),
            device = NewLots(DeviceHandler.Instance.GetListAfterSort().Select(info => info.id))
        };
        SaveLoadHandler.Save(KeyDailyShop, daily);
        if (OnResetShopAds != null)
        {
            OnResetShopAds();
        }
        if (OnResetShopModule != null)
        {
            OnResetShopModule();
        }
    }

    private static Dictionary<T, ItemModule> NewLots<T>(IEnumerable<T> kinds)
    {
        return kinds.OrderBy(kind => UnityEngine.Random.Range(0, int.MaxValue)).Take(LotsPerType).ToDictionary(kind => kind, kind =>
        {
            int number = UnityEngine.Random.Range(5, 11);
            return new ItemModule { NumberOfModule = number, GoldToBuy = number * GoldPerModule };
        });
    }

    public void SaveShopRankOffer()
    {
        SaveLoadHandler.Save(KeyShopRankOffer, ShopRankOffer);
    }

    public OfferPackage GetOfferInfo(OfferKind kind)
    {
        return SaveLoadHandler.Load<OfferPackage>(OfferPackage.SaveKey + kind) ?? new OfferPackage { kind = kind, state = OfferPackageState.Selling };
    }

    /// <summary>
    /// A rank that has a pack goes on sale when the pilot first reaches it and stays for
    /// RankOfferDays, until it is bought.
    /// </summary>
    public bool IsSellingRankOffer()
    {
        int pilotRank = UserInfoHandler.Instance.UserInfo.pilotRank;
        if (pilotRank > ShopRankOffer.currentRankSellInShop && UserRankOfferWrapper.Get(pilotRank) != null)
        {
            ShopRankOffer.currentRankSellInShop = pilotRank;
            ShopRankOffer.lastSellDate = DateTime1945.Now;
            SaveShopRankOffer();
        }
        int rank = ShopRankOffer.currentRankSellInShop;
        return UserRankOfferWrapper.Get(rank) != null && !ShopRankOffer.listRankBought.Contains(rank)
            && DateTime1945.Now < ShopRankOffer.lastSellDate.AddDays(RankOfferDays);
    }

    /// <summary>
    /// Buys the airman pack on sale for its sale gems; false when the gems are short.
    /// </summary>
    public bool BuyRankOffer()
    {
        int rank = ShopRankOffer.currentRankSellInShop;
        int gem = UserRankOfferWrapper.GetGemSaleOff(rank);
        if (GameUnitWrapper.Instance.Gem < gem)
        {
            return false;
        }
        GameUnitWrapper.Instance.MinusGem(gem);
        GrantRewards(UserRankOfferWrapper.Get(rank).rewards);
        ShopRankOffer.listRankBought.Add(rank);
        SaveShopRankOffer();
        RefreshUpgrade();
        return true;
    }

    /// <summary>
    /// The five-star pack shows until today's one is bought.
    /// </summary>
    public bool IsShowSupplyPack()
    {
        return !FiveStarOffer.isBought;
    }

    /// <summary>
    /// Buys today's five-star pack in the store; once paid it gives the gold, gems and the three equipments.
    /// </summary>
    public void BuyFiveStarOffer(Action onBought)
    {
        EquipmentOfferImpl offer = FiveStarOffer;
        OfferKind kind = offer.kind;
        string product = ShopEquipmentOfferInitInfoSheet.GetDictionary().Values.First(row => row.id == kind.ToString()).packageSaleID;
        BuyInStore(product, () =>
        {
            GameUnitWrapper.Instance.AddMoney(EquipmentOfferMechanim.GetGold(kind));
            GameUnitWrapper.Instance.AddGem(EquipmentOfferMechanim.GetGem(kind));
            Own(AircraftHandler.Instance.GetAircraftInfo(EquipmentOfferMechanim.GetAircraftKind(kind)));
            Own(WingmanHandler.Instance.GetWingmanInfo(EquipmentOfferMechanim.GetListWingmanKind(kind)));
            Own(DeviceHandler.Instance.GetDeviceInfo(EquipmentOfferMechanim.GetListDeviceKind(kind)));
            offer.isBought = true;
            SaveLoadHandler.Save(KeyFiveStarOffer, offer);
            if (onBought != null)
            {
                onBought();
            }
        });
    }

    private static void Own<T>(EquipmentInfo<T> info) where T : struct, Enum
    {
        info.SetState(EquipmentState.Bought);
        info.Save();
    }

    public int GetCurrentShopAdsIndex()
    {
        return Daily.adsIndex;
    }

    /// <summary>
    /// Plays a rewarded video; when watched, the current ads container is granted and the next one comes up.
    /// </summary>
    public void ClaimAdsContainer()
    {
        AdsService.ShowRewardedVideo(() =>
        {
            GrantRewards(ShopWrapper.GetListItemAdsContainer()[Daily.adsIndex].rewards);
            Daily.adsIndex++;
            SaveLoadHandler.Save(KeyDailyShop, daily);
            if (OnBuyComboCompleted != null)
            {
                OnBuyComboCompleted(3);
            }
            RefreshUpgrade();
        });
    }

    public List<ItemComboInShop> GetListComboInShop()
    {
        return ShopWrapper.GetListItemComboInShop();
    }

    /// <summary>
    /// Buys supply container index for its gems; false when the gems are short.
    /// </summary>
    public bool BuyCombo(int index)
    {
        ItemComboInShop combo = GetListComboInShop()[index];
        if (GameUnitWrapper.Instance.Gem < combo.GemToBuy)
        {
            return false;
        }
        GameUnitWrapper.Instance.MinusGem(combo.GemToBuy);
        GrantRewards(combo.rewards);
        if (OnBuyComboCompleted != null)
        {
            OnBuyComboCompleted(index);
        }
        RefreshUpgrade();
        return true;
    }

    public bool BuyModuleAircraft(AircraftKind kind)
    {
        return BuyModule(listItemModuleAircraftInShop[kind], AircraftHandler.Instance.GetAircraftInfo(kind));
    }

    public bool BuyModuleWingman(WingmanKind kind)
    {
        return BuyModule(listItemModuleWingmanInShop[kind], WingmanHandler.Instance.GetWingmanInfo(kind));
    }

    public bool BuyModuleDevice(DeviceKind kind)
    {
        return BuyModule(listItemModuleDeviceInShop[kind], DeviceHandler.Instance.GetDeviceInfo(kind));
    }

    /// <summary>
    /// Pays the lot's gold and adds its modules to the equipment; false when the gold is short.
    /// </summary>
    private bool BuyModule<T>(ItemModule item, EquipmentInfo<T> info) where T : struct, Enum
    {
        if (GameUnitWrapper.Instance.Money < item.GoldToBuy)
        {
            return false;
        }
        GameUnitWrapper.Instance.AddMoney(-item.GoldToBuy);
        info.AddModule(item.NumberOfModule);
        item.IsBought = true;
        SaveLoadHandler.Save(KeyDailyShop, daily);
        RefreshUpgrade();
        return true;
    }

    public void BuyGem(int index, Vector3 position, Action<Vector3> onGemAdded)
    {
        BuyGemPack(index, ShopGemSheet.Get(index).packageName, position, onGemAdded);
    }

    /// <summary>
    /// Buys today's sale pack; once paid the sale is used up for the day.
    /// </summary>
    public void BuyGemSale(int index, Vector3 position, Action<Vector3> onGemAdded)
    {
        BuyGemPack(index, ShopGemSheet.Get(index).packageNameSaleOff, position, x =>
        {
            ShopGemSaleOffMechanim.BoughtGemSaleOff();
            if (OnBuyShopGemSaleOff != null)
            {
                OnBuyShopGemSaleOff();
            }
            onGemAdded(x);
        });
    }

    private void BuyGemPack(int index, string product, Vector3 position, Action<Vector3> onGemAdded)
    {
        BuyInStore(product, () =>
        {
            GameUnitWrapper.Instance.AddGem(ShopWrapper.GetListItemGemInShop()[index].Gem);
            onGemAdded(position);
        });
    }

    /// <summary>
    /// Gold pack index for its gems; false when the gems are short.
    /// </summary>
    public bool BuyGold(int index)
    {
        ItemExchangeGemToGold item = ShopWrapper.GetListItemExchangeGemToGold()[index];
        if (GameUnitWrapper.Instance.Gem < item.Gem)
        {
            return false;
        }
        GameUnitWrapper.Instance.MinusGem(item.Gem);
        GameUnitWrapper.Instance.AddMoney(item.Gold);
        RefreshUpgrade();
        return true;
    }

    /// <summary>
    /// Asks the store to charge the product; onPaid runs only when it is paid.
    /// </summary>
    public void BuyInStore(string productId, Action onPaid)
    {
        Singleton<IAPController>.Instance.BuyProduct(productId, paid =>
        {
            Debug.Log("Store: " + productId + (paid ? " paid" : " not paid"));
            if (paid)
            {
                onPaid();
                RefreshUpgrade();
            }
        });
    }

    /// <summary>
    /// After a purchase the hangar's panels (open under the shop) show the new counts and states.
    /// </summary>
    private static void RefreshUpgrade()
    {
        PanelShop panelShop = FindObjectOfType<PanelShop>();
        if (panelShop != null)
        {
            panelShop.UpdateInfoUpgrade();
        }
    }

    public void GrantRewards(Dictionary<GameUnit, int> rewards)
    {
        GameUnitWrapper units = GameUnitWrapper.Instance;
        foreach (KeyValuePair<GameUnit, int> reward in rewards)
        {
            switch (reward.Key)
            {
                case GameUnit.Money: units.AddMoney(reward.Value); break;
                case GameUnit.Gem: units.AddGem(reward.Value); break;
                case GameUnit.Energy: units.AddEnergy(reward.Value); break;
                case GameUnit.ModuleAircraft: units.AddModuleGoldenAircraft(reward.Value); break;
                case GameUnit.ModuleWingman: units.AddModuleGoldenWingman(reward.Value); break;
                case GameUnit.ModuleDevice: units.AddModuleGoldenDevice(reward.Value); break;
            }
        }
    }
}
