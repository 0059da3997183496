/*
 * Gathers the player's current state from many singleton managers and packages it into server-side
 * objects, with one static getter for each piece of data. Most getters read a value straight
 * through. The campaign, equipment and quest getters first ask their manager to build its server
 * data with SetDataForServer when that data is missing, then return the manager's field itself.
 * Dates are sent as DateTime.ToFileTime values, so every timestamp goes out as a long count of
 * 100-nanosecond intervals since 1601 UTC. The constructor does nothing, and the class keeps no
 * state of its own.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

public class ServerClassConverter
{

    public ServerClassConverter()
    {

    }

    #region ========== INFO ==========
    public static string GetDeviceId()
    {
        return GameStatistic.Instance.deviceID;
    }

    /// <summary>
    /// Returns the Facebook user id only while a Facebook session is logged in; otherwise it
    /// returns an empty string.
    /// </summary>
    public static string GetFBId()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            return SocialManager.Instance.FBGetUserID();
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetLanguage()
    {
        return LocalizationManager.CurrentLanguageCode;
    }

    /// <summary>
    /// platform is set only on Android and iOS. On any other runtime it keeps MobileDeviceInfo's
    /// default, while os and deviceName are always filled from SystemInfo.
    /// </summary>
    public static MobileDeviceInfo GetMobileDeviceInfo()
    {
        MobileDeviceInfo mobileinfo = new MobileDeviceInfo();
        if (Application.platform == RuntimePlatform.Android)
        {
            mobileinfo.platform = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mobileinfo.platform = "ios";
        }
        mobileinfo.os = SystemInfo.operatingSystem;
        mobileinfo.deviceName = SystemInfo.deviceName;
        return mobileinfo;
    }

    public static string GetUserName()
    {
        return UserInfoHandler.Instance.UserInfo.name;
    }

    public static int GetMoney()
    {
        return GameUnitWrapper.Instance.Money;
    }

    public static int GetGem()
    {
        return GameUnitWrapper.Instance.Gem;
    }

    public static int GetEnergy()
    {
        return GameUnitWrapper.Instance.Energy;
    }

    /// <summary>
    /// Bundles the three golden-module values (aircraft, wingman, device) from GameUnitWrapper into
    /// one object.
    /// </summary>
    public static GoldenModule GetGoldenModule()
    {
        return new GoldenModule
        {
            aircraft = GameUnitWrapper.Instance.ModuleGoldenAircraft,
            wingman = GameUnitWrapper.Instance.ModuleGoldenWingman,
            device = GameUnitWrapper.Instance.ModuleGoldenDevice
        };
    }

    public static UserInfoServer GetUserInfoServer()
    {
        return new UserInfoServer
        {
            pilotRank = UserInfoHandler.Instance.UserInfo.pilotRank,
            honorPoint = UserInfoHandler.Instance.UserInfo.honorPoint,
            idAvatar = UserInfoHandler.Instance.UserInfo.idAvatar
        };
    }

    /// <summary>
    /// Builds the campaign data on demand: if the level list is null or empty, SetDataForServer is
    /// asked to fill it, and then the manager's list is returned. A list that is still empty after
    /// the rebuild is returned as is, and the rebuild runs again on the next call.
    /// </summary>
    public static List<CampainLevelServer> GetCampaignLevelServer()
    {
        if (CampainLevelManager.Instance.listCampainLevelServer == null
            || CampainLevelManager.Instance.listCampainLevelServer.Count == 0)
        {
            CampainLevelManager.Instance.SetDataForServer();
        }
        return CampainLevelManager.Instance.listCampainLevelServer;
    }

    /// <summary>
    /// Same on-demand build as the level getter, but triggered by the chapter list.
    /// </summary>
    public static List<CampainChapterServer> GetCampaignServerChapter()
    {
        if (CampainLevelManager.Instance.listCampainChapterServer == null
            || CampainLevelManager.Instance.listCampainChapterServer.Count == 0)
        {
            CampainLevelManager.Instance.SetDataForServer();
        }
        return CampainLevelManager.Instance.listCampainChapterServer;
    }

    public static int GetMaxLevel()
    {
        return CampainLevelManager.Instance.HighestLevel;
    }

    //Xmas
    public static XmasBellGetInfoServer GetXmasBellInfoServer()
    {
        // currentDate is sent as a file time, and bell carries the per-day bell count stored with
        // that date.
        return new XmasBellGetInfoServer
        {
            currentDate = XmasEventManager.Instance.XmasBellInfo.currentDate.ToFileTime(),
            bell = XmasEventManager.Instance.XmasBellInfo.numberOfBellGetPerday
        };
    }

    public static int GetNumberOfEventEnergy()
    {
        return XmasEventManager.Instance.NumberOfBell;
    }

    public static int GetRewardEventDatumPoint()
    {
        return XmasEventManager.Instance.GetRewardDatumPointClaimed();
    }

    /// <summary>
    /// The three equipment getters share one pattern: call the handler's SetDataForServer when its
    /// list is null or empty, then return the handler's list.
    /// </summary>
    public static List<EquipmentInfoServer> GetListAircraftInfo()
    {
        if (AircraftHandler.Instance.listAircraftsInfoServer == null
            || AircraftHandler.Instance.listAircraftsInfoServer.Count == 0)
        {
            AircraftHandler.Instance.SetDataForServer();
        }
        return AircraftHandler.Instance.listAircraftsInfoServer;
    }

    public static List<EquipmentInfoServer> GetListWingmanInfo()
    {
        if (WingmanHandler.Instance.listWingmanInfoServer == null
            || WingmanHandler.Instance.listWingmanInfoServer.Count == 0)
        {
            WingmanHandler.Instance.SetDataForServer();
        }
        return WingmanHandler.Instance.listWingmanInfoServer;
    }

    public static List<EquipmentInfoServer> GetListDeviceInfo()
    {
        if (DeviceHandler.Instance.listDeviceInfoServer == null
            || DeviceHandler.Instance.listDeviceInfoServer.Count == 0)
        {
            DeviceHandler.Instance.SetDataForServer();
        }
        return DeviceHandler.Instance.listDeviceInfoServer;
    }

    /// <summary>
    /// Looks up the premium subscription by its fixed key. It returns null when there is no
    /// subscription or its key is empty, so callers must handle a missing subscription. All four
    /// dates become file times, and id is sent in its string form.
    /// </summary>
    public static SubscriptionOfferServer GetSubscriptionOfferServer()
    {
        SubscriptionOffer subscriptionOffer = SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription");
        if (subscriptionOffer != null
            && !string.IsNullOrEmpty(subscriptionOffer.key))
        {
            return new SubscriptionOfferServer
            {
                key = subscriptionOffer.key,
                id = subscriptionOffer.id.ToString(),
                endDate = subscriptionOffer.endDate.ToFileTime(),
                freeEmergencyDate = subscriptionOffer.freeEmergencyDate.ToFileTime(),
                plusAdvancedTechDate = subscriptionOffer.plusAdvancedTechDate.ToFileTime(),
                plusGemDate = subscriptionOffer.plusGemDate.ToFileTime()
            };
        }
        return null;
    }

    public static ModeGameTurnNumberRemain GetBombardingTurnNumberRemain()
    {
        // Pairs the turns left with today's date (time of day dropped) as a file time, tying the
        // count to the day it applies to.
        return new ModeGameTurnNumberRemain
        {
            currentDate = DateTime1945.Now.Date.ToFileTime(),
            numberTurnRemain = BombardingLevelManager.Instance.GetTurnRemain()
        };
    }

    public static ModeGameTurnNumberRemain GetProtectTurnNumberRemain()
    {
        return new ModeGameTurnNumberRemain
        {
            currentDate = DateTime1945.Now.Date.ToFileTime(),
            numberTurnRemain = ProtectionLevelManager.Instance.GetTurnRemain()
        };
    }

    /// <summary>
    /// Returns the handler's object as is, with no on-demand build, unlike the campaign and
    /// equipment getters; the boost and slot getters below work the same way.
    /// </summary>
    public static DailyRewardDateServer GetDailyRewardDateServer()
    {
        return UserInfoHandler.Instance.dailyRewardServer;
    }

    public static List<BoostInfoServer> GetBoostInfoServer()
    {
        return BoostHandler.Instance.listBoosters;
    }

    public static List<SlotInfoServer> GetSlotInfoServer()
    {
        return SlotHandler.Instance.listSlot;
    }

    /// <summary>
    /// Builds the quest data when it is missing, then replaces a null quest list with an empty one,
    /// so a returned object never carries a null listQuest.
    /// </summary>
    public static QuestReworkServer GetQuestServer()
    {
        if (QuestHandlerRework.Instance.questReworkServer == null)
        {
            QuestHandlerRework.Instance.SetDataForServer();
        }

        if (QuestHandlerRework.Instance.questReworkServer.listQuest == null)
        {
            QuestHandlerRework.Instance.questReworkServer.listQuest = new List<QuestItemDataServer>();
        }

        return QuestHandlerRework.Instance.questReworkServer;
    }

    /// <summary> Event Battle - BEGIN ================================== </summary>
    //Event Boss
    public static CombatEventBossStateServer GetCombatEventBossStateServer()
    {
        // Builds the boss state only when it is null; unlike the list getters, there is no check
        // for emptiness.
        if (CombatEventManager.Instance.combatEventBossStateServer == null)
        {
            CombatEventManager.Instance.SetDataForServer();
        }

        return CombatEventManager.Instance.combatEventBossStateServer;
    }

    public static int GetNumberOfCombatEventEnergy()
    {
        return CombatEventManager.Instance.NumberOfEventEnergy;
    }

    public static int GetCombatDatumPoint()
    {
        return CombatEventManager.Instance.GetRewardDatumPointClaimed();
    }

    /// <summary>
    /// Reuses the Xmas bell shape for combat event energy: bell holds the energy gained on the
    /// stored date.
    /// </summary>
    public static XmasBellGetInfoServer GetCombatEnergyPerDay()
    {
        return new XmasBellGetInfoServer
        {
            currentDate = CombatEventManager.Instance.EventEnergyGotPerDay.currentDate.ToFileTime(),
            bell = CombatEventManager.Instance.EventEnergyGotPerDay.numberOfEventEnergyGotCurrentDay
        };
    }
    /// <summary> Event Battle - END ================================== </summary>

    // Shop Rank Offer
    public static ShopRankOfferInfoServer GetShopRankOffer()
    {
        // Only lastSellDate is converted, to a file time; the rank fields pass through unchanged.
        return new ShopRankOfferInfoServer
        {
            currentRankSellInShop = ShopHandler.Instance.ShopRankOffer.currentRankSellInShop,
            listRankBought = ShopHandler.Instance.ShopRankOffer.listRankBought,
            lastSellDate = ShopHandler.Instance.ShopRankOffer.lastSellDate.ToFileTime()
        };
    }

    public static int GetBombardingTopLeagueScore()
    {
        return FakeLeaderboardHandler.Instance.BombardingTopLeagueScore;
    }

    public static int GetProtectTopLeagueScore()
    {
        return FakeLeaderboardHandler.Instance.ProtectTopLeagueScore;
    }

    public static int GetEventTopLeagueScore()
    {
        return FakeLeaderboardHandler.Instance.EventTopLeagueScore;
    }

    /// <summary>
    /// Copies both the settled and the temp gold, silver and bronze counts for bombarding; the
    /// protect and event getters below do the same for their own modes.
    /// </summary>
    public static AchievementInfoServer GetBombardingAchievement()
    {
        return new AchievementInfoServer
        {
            gold = FakeLeaderboardHandler.Instance.BombardingAchievement.numberOfGoldAchievement,
            silver = FakeLeaderboardHandler.Instance.BombardingAchievement.numberOfSilverAchievement,
            bronze = FakeLeaderboardHandler.Instance.BombardingAchievement.numberOfBronzeAchievement,
            tempGold = FakeLeaderboardHandler.Instance.BombardingAchievement.tempNumberOfGoldAchievement,
            tempSilver = FakeLeaderboardHandler.Instance.BombardingAchievement.tempNumberOfSilverAchievement,
            tempBronze = FakeLeaderboardHandler.Instance.BombardingAchievement.tempNumberOfBronzeAchievement
        };
    }

    public static AchievementInfoServer GetProtectAchievement()
    {
        return new AchievementInfoServer
        {
            gold = FakeLeaderboardHandler.Instance.ProtectAchievement.numberOfGoldAchievement,
            silver = FakeLeaderboardHandler.Instance.ProtectAchievement.numberOfSilverAchievement,
            bronze = FakeLeaderboardHandler.Instance.ProtectAchievement.numberOfBronzeAchievement,
            tempGold = FakeLeaderboardHandler.Instance.ProtectAchievement.tempNumberOfGoldAchievement,
            tempSilver = FakeLeaderboardHandler.Instance.ProtectAchievement.tempNumberOfSilverAchievement,
            tempBronze = FakeLeaderboardHandler.Instance.ProtectAchievement.tempNumberOfBronzeAchievement
        };
    }

    public static AchievementInfoServer GetEventAchievement()
    {
        return new AchievementInfoServer
        {
            gold = FakeLeaderboardHandler.Instance.EventAchievement.numberOfGoldAchievement,
            silver = FakeLeaderboardHandler.Instance.EventAchievement.numberOfSilverAchievement,
            bronze = FakeLeaderboardHandler.Instance.EventAchievement.numberOfBronzeAchievement,
            tempGold = FakeLeaderboardHandler.Instance.EventAchievement.tempNumberOfGoldAchievement,
            tempSilver = FakeLeaderboardHandler.Instance.EventAchievement.tempNumberOfSilverAchievement,
            tempBronze = FakeLeaderboardHandler.Instance.EventAchievement.tempNumberOfBronzeAchievement
        };
    }
    #endregion
}
