/*
 * Copies records received from the server into the game's local singletons, one method per kind of
 * data. Enum-typed values arrive as names and are parsed with Enum.Parse, and dates arrive as
 * Windows file times turned into local DateTime values by DateTime.FromFileTime. Counters are
 * reached by passing the difference from the current value to an Add method rather than by
 * assigning it. List records are written by position, saved per item, and most such methods then
 * call the handler's SetDataForServer once after the loop. The class holds no state, so every
 * target handler's Instance must be ready before a call.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class ClientClassConverter
{
	public static void SetLanguage(string language)
	{
		LocalizationManager.CurrentLanguageCode = language;
	}

	public static void SetUserName(string name)
	{
		UserInfoHandler.Instance.UserInfo.ChangeUserName(name);
	}

	public static void SetMoney(int amount)
	{
		// Passes the gap between target and current value: with Money 500, a target of 800 adds
		// 300 and a target of 200 adds -300.
		GameUnitWrapper.Instance.AddMoney(amount - GameUnitWrapper.Instance.Money);
	}

	public static void SetGem(int amount)
	{
		GameUnitWrapper.Instance.AddGem(amount - GameUnitWrapper.Instance.Gem);
	}

	public static void SetEnergy(int amount)
	{
		GameUnitWrapper.Instance.AddEnergy(amount - GameUnitWrapper.Instance.Energy);
	}

	public static void SetGoldenModule(GoldenModule goldenModule)
	{
		// Each of the three module counters gets its own difference, computed from that counter's
		// current value.
		GameUnitWrapper.Instance.AddModuleGoldenAircraft(goldenModule.aircraft - GameUnitWrapper.Instance.ModuleGoldenAircraft);
		GameUnitWrapper.Instance.AddModuleGoldenWingman(goldenModule.wingman - GameUnitWrapper.Instance.ModuleGoldenWingman);
		GameUnitWrapper.Instance.AddModuleGoldenDevice(goldenModule.device - GameUnitWrapper.Instance.ModuleGoldenDevice);
	}

	public static void SetUserInfoServer(UserInfoServer user)
	{
		UserInfoHandler.Instance.UserInfo.pilotRank = user.pilotRank;
		UserInfoHandler.Instance.UserInfo.honorPoint = user.honorPoint;
		UserInfoHandler.Instance.UserInfo.idAvatar = user.idAvatar;
	}

	/// <summary>
	/// Writes campaign levels by list position into the level manager, first rebuilding the list
	/// when its numbering looks off.
	/// </summary>
	public static void SetCampaignLevelServer(List<CampainLevelServer> listCampaignLevel)
	{
		int levelCount = listCampaignLevel.Count;
		// The list counts as well formed only when its last entry's number equals its last index.
		// An empty list makes the index -1, and List indexing then throws
		// ArgumentOutOfRangeException.
		if (listCampaignLevel[levelCount - 1].number != levelCount - 1)
		{
			// Stays -1 when nothing is Passed, so the rebuilt list is level 0 Unlocked alone.
			int lastPassedIndex = -1;
			for (int i = 0; i < levelCount; i++)
			{
				// States are matched by enum name, so only entries whose state string is exactly
				// "Passed" count.
				if (listCampaignLevel[i].state == LevelStateData.Passed.ToString())
				{
					lastPassedIndex = i;
				}
			}
			List<CampainLevelServer> rebuiltLevels = new List<CampainLevelServer>();
			// Every level up to the last Passed one becomes Passed with its stars copied, whatever
			// its stored state. With numbers [0,1,5,7] and states [Passed, Locked, Passed,
			// Locked], the last number 7 is not 3. The result is levels 0, 1 and 2 Passed, then 3
			// Unlocked.
			for (int j = 0; j <= lastPassedIndex; j++)
			{
				CampainLevelServer passedLevel = new CampainLevelServer();
				if (j < levelCount)
				{
					passedLevel.number = j;
					passedLevel.star = listCampaignLevel[j].star;
					passedLevel.state = LevelStateData.Passed.ToString();
				}
				else
				{
					passedLevel.number = j;
					passedLevel.star = 1;
					passedLevel.state = LevelStateData.Passed.ToString();
				}
				rebuiltLevels.Add(passedLevel);
			}
			CampainLevelServer unlockedLevel = new CampainLevelServer();
			// A single Unlocked level with no stars follows the last Passed one.
			unlockedLevel.number = lastPassedIndex + 1;
			unlockedLevel.star = 0;
			unlockedLevel.state = LevelStateData.Unlocked.ToString();
			rebuiltLevels.Add(unlockedLevel);
			// Only the local parameter is rebound, so the caller's list is left as it was.
			listCampaignLevel = new List<CampainLevelServer>();
			for (int k = 0; k < rebuiltLevels.Count; k++)
			{
				listCampaignLevel.Add(rebuiltLevels[k]);
			}
		}
		// Entry l goes into totalNormalLevel[l] and is saved at once. An unknown state name makes
		// Enum.Parse throw partway, leaving earlier levels already saved.
		for (int l = 0; l < listCampaignLevel.Count; l++)
		{
			CampainLevelManager.Instance.totalNormalLevel[l].SetNumber(listCampaignLevel[l].number);
			CampainLevelManager.Instance.totalNormalLevel[l].SetNumberOfStar(listCampaignLevel[l].star);
			CampainLevelManager.Instance.totalNormalLevel[l].SetState((LevelStateData)Enum.Parse(typeof(LevelStateData), listCampaignLevel[l].state));
			CampainLevelManager.Instance.SaveLevel(LevelKind.CampainNormal, l);
		}
		// Runs once, after every level has been written and saved.
		CampainLevelManager.Instance.CheckUnlockLevel();
		CampainLevelManager.Instance.SetDataForServer();
	}

	public static void SetCampaignServerChapter(List<CampainChapterServer> listCampaignChapter)
	{
		int count = listCampaignChapter.Count;
		// Chapters are matched by position too, and each one is saved right after its state and
		// box count are set.
		for (int i = 0; i < count; i++)
		{
			CampainLevelManager.Instance.totalChapter[i].SetState((LevelStateData)Enum.Parse(typeof(LevelStateData), listCampaignChapter[i].state));
			CampainLevelManager.Instance.totalChapter[i].SetNumberOfBoxOpened(listCampaignChapter[i].numberOfBoxOpened);
			CampainLevelManager.Instance.SaveCampainChapter(i);
		}
	}

	public static void SetXmasBellInfoServer(XmasBellGetInfoServer bellInfo)
	{
		// FromFileTime reads the long as 100-nanosecond ticks since 1601 UTC and returns local
		// time.
		XmasEventManager.Instance.XmasBellInfo.currentDate = DateTime.FromFileTime(bellInfo.currentDate);
		XmasEventManager.Instance.XmasBellInfo.numberOfBellGetPerday = bellInfo.bell;
		XmasEventManager.Instance.SaveXmasBellGetInfo();
	}

	/// <summary>
	/// Stores the count through the Xmas bell setter and then saves it.
	/// </summary>
	public static void SetNumberOfEventEnergy(int amount)
	{
		XmasEventManager.Instance.SetBell(amount);
		XmasEventManager.Instance.SaveNumberOfBell();
	}

	public static void SetRewardEventDatumPoint(int rewardEventDatum)
	{
		XmasEventManager.Instance.SetRewardDatumPointClaimed(rewardEventDatum);
		XmasEventManager.Instance.SaveRewardDatumPointClaimed();
	}

	public static void SetListAircraftInfo(List<EquipmentInfoServer> listAircraftInfo)
	{
		int count = listAircraftInfo.Count;
		for (int i = 0; i < count; i++)
		{
			// The numeric id is cast straight to the enum, while the state is parsed by name. Each
			// setter looks the info up again, and Save runs after all five fields are set.
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).SetRank(listAircraftInfo[i].rank);
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).SetSubrank(listAircraftInfo[i].subRank);
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).SetState((EquipmentState)Enum.Parse(typeof(EquipmentState), listAircraftInfo[i].state));
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).SetModule(listAircraftInfo[i].moduleNumber);
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).SetCraft(listAircraftInfo[i].craftNumber);
			AircraftHandler.Instance.GetAircraftInfo((AircraftKind)listAircraftInfo[i].id).Save();
		}
		AircraftHandler.Instance.SetDataForServer();
	}

	public static void SetListWingmanInfo(List<EquipmentInfoServer> listWingmanInfo)
	{
		int count = listWingmanInfo.Count;
		for (int i = 0; i < count; i++)
		{
			// Follows the same per-item order as the aircraft method: set rank, subrank, state,
			// module and craft, then save.
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).SetRank(listWingmanInfo[i].rank);
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).SetSubrank(listWingmanInfo[i].subRank);
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).SetState((EquipmentState)Enum.Parse(typeof(EquipmentState), listWingmanInfo[i].state));
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).SetModule(listWingmanInfo[i].moduleNumber);
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).SetCraft(listWingmanInfo[i].craftNumber);
			WingmanHandler.Instance.GetWingmanInfo((WingmanKind)listWingmanInfo[i].id).Save();
		}
		WingmanHandler.Instance.SetDataForServer();
	}

	public static void SetListDeviceInfo(List<EquipmentInfoServer> listDeviceInfo)
	{
		int count = listDeviceInfo.Count;
		for (int i = 0; i < count; i++)
		{
			// Follows the same per-item order for devices, with one SetDataForServer call after
			// the loop.
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).SetRank(listDeviceInfo[i].rank);
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).SetSubrank(listDeviceInfo[i].subRank);
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).SetState((EquipmentState)Enum.Parse(typeof(EquipmentState), listDeviceInfo[i].state));
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).SetModule(listDeviceInfo[i].moduleNumber);
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).SetCraft(listDeviceInfo[i].craftNumber);
			DeviceHandler.Instance.GetDeviceInfo((DeviceKind)listDeviceInfo[i].id).Save();
		}
		DeviceHandler.Instance.SetDataForServer();
	}

	public static void SetSubscriptionOfferServer(SubscriptionOfferServer subscriptionOfferServer)
	{
		// Without a key there is nothing to save under, so a null record or an empty key writes
		// nothing.
		if (subscriptionOfferServer != null && !string.IsNullOrEmpty(subscriptionOfferServer.key))
		{
			SubscriptionOffer subscriptionOffer = new SubscriptionOffer();
			subscriptionOffer.key = subscriptionOfferServer.key;
			if (!string.IsNullOrEmpty(subscriptionOfferServer.id))
			{
				// When the id is empty, the offer keeps OfferKind's default value.
				subscriptionOffer.id = (OfferKind)Enum.Parse(typeof(OfferKind), subscriptionOfferServer.id);
			}
			subscriptionOffer.SetEndDate(DateTime.FromFileTime(subscriptionOfferServer.endDate));
			subscriptionOffer.freeEmergencyDate = DateTime.FromFileTime(subscriptionOfferServer.freeEmergencyDate);
			subscriptionOffer.plusAdvancedTechDate = DateTime.FromFileTime(subscriptionOfferServer.plusAdvancedTechDate);
			subscriptionOffer.plusGemDate = DateTime.FromFileTime(subscriptionOfferServer.plusGemDate);
			// The offer's own key is the storage key, so offers with different keys are stored
			// apart.
			SaveLoadHandler.Save<SubscriptionOffer>(subscriptionOffer.key, subscriptionOffer);
		}
	}

	public static void SetBombardingTurnNumberRemain(ModeGameTurnNumberRemain bombardingTurnRemain)
	{
		BombardingLevelManager.Instance.SetTurnRemain(DateTime.FromFileTime(bombardingTurnRemain.currentDate), bombardingTurnRemain.numberTurnRemain);
	}

	public static void SetProtectTurnNumberRemain(ModeGameTurnNumberRemain protectTurnRemain)
	{
		ProtectionLevelManager.Instance.SetTurnRemain(DateTime.FromFileTime(protectTurnRemain.currentDate), protectTurnRemain.numberTurnRemain);
	}

	public static void SetDailyRewardDateServer(DailyRewardDateServer dailyRewardDateServer)
	{
		DailyRewardDate dailyRewardDate = new DailyRewardDate();
		// Day and month are copied as they are, and only lastDateTime goes through file-time
		// conversion.
		dailyRewardDate.currentDate = dailyRewardDateServer.currentDate;
		dailyRewardDate.month = dailyRewardDateServer.month;
		dailyRewardDate.lastDateTime = DateTime.FromFileTime(dailyRewardDateServer.lastDateTime);
		// The fixed key means each call overwrites the previously stored record.
		SaveLoadHandler.Save<DailyRewardDate>("DailyRewardDate", dailyRewardDate);
	}

	public static void SetBoostInfoServer(List<BoostInfoServer> listBooster)
	{
		int count = listBooster.Count;
		for (int i = 0; i < count; i++)
		{
			// Booster ids arrive as enum names, not numbers as in the equipment lists.
			BoosterKind id = (BoosterKind)Enum.Parse(typeof(BoosterKind), listBooster[i].id);
			// The count is reached by difference: holding 3 with a server value of 5 adds 2.
			BoostHandler.Instance.GetBoost(id).AddBoostNumber(listBooster[i].numberOfBoost - BoostHandler.Instance.GetBoost(id).numberOfBoost);
			BoostHandler.Instance.GetBoost(id).value = listBooster[i].value;
			BoostHandler.Instance.GetBoost(id).Save();
		}
		BoostHandler.Instance.SetDataForServer();
	}

	public static void SetSlotInfoServer(List<SlotInfoServer> slots)
	{
		int count = slots.Count;
		for (int i = 0; i < count; i++)
		{
			// Slot i in the list sets slot i in the handler, and each slot is saved on its own.
			SlotHandler.Instance.GetSlot(i).SetSlotState(slots[i].isUnlocked);
			SlotHandler.Instance.GetSlot(i).SetAircraftHoldingInInt(slots[i].aircraftHoldingByInt);
			SlotHandler.Instance.GetSlot(i).SetWingmanHoldingInInt(slots[i].wingmanHoldingByInt);
			SlotHandler.Instance.GetSlot(i).SetDeviceHoldingInInt(slots[i].deviceHoldingByInt);
			SlotHandler.Instance.GetSlot(i).Save();
		}
		SlotHandler.Instance.SetDataForServer();
	}

	public static void SetQuest(QuestReworkServer quest)
	{
		// A null record is only logged, and nothing is changed.
		if (quest == null)
		{
			Debug.LogError("Quest server null");
		}
		else
		{
			// With no chest kind, the method returns before touching any field and skips
			// SetDataForServer.
			if (string.IsNullOrEmpty(quest.chestKind))
			{
				return;
			}
			QuestHandlerRework.Instance.QuestRework.chestRewardKind = (ChestKind)Enum.Parse(typeof(ChestKind), quest.chestKind);
			QuestHandlerRework.Instance.QuestRework.lastTimeReplaceQuest = DateTime.FromFileTime(quest.lastTimeReplaceQuest);
			QuestHandlerRework.Instance.QuestRework.lastUpdateNewQuest = DateTime.FromFileTime(quest.lastUpdateNewQuest);
			QuestHandlerRework.Instance.QuestRework.numberOfReplaceTime = quest.numberOfReplaceTime;
			QuestHandlerRework.Instance.QuestRework.SetTargetQuestPoint(quest.targetPoint);
			QuestHandlerRework.Instance.QuestRework.SetQuestPointProgess(quest.pointProgess);
			// The quest list is replaced with an empty list before filling, so local quests never
			// mix with server ones.
			QuestHandlerRework.Instance.QuestRework.listQuest = new List<QuestItemData>();
			if (quest.listQuest == null)
			{
				// With no server list, the handler is asked to add quests to the now-empty list.
				QuestHandlerRework.Instance.CheckAddNewQuest();
			}
			else
			{
				int count = quest.listQuest.Count;
				for (int i = 0; i < count; i++)
				{
					// Each quest starts from fresh data for its parsed name, and only its progress
					// is copied from the server.
					QuestItemData newQuestItemData = QuestWrapperRework.GetNewQuestItemData((QuestName)Enum.Parse(typeof(QuestName), quest.listQuest[i].id));
					newQuestItemData.questProgess = quest.listQuest[i].progress;
					QuestHandlerRework.Instance.QuestRework.listQuest.Add(newQuestItemData);
				}
			}
			QuestHandlerRework.Instance.SetDataForServer();
		}
	}

	public static void SetCombatEventBossState(CombatEventBossStateServer combatEventBossStateServer)
	{
		CombatEventManager.Instance.CombatEventBoss.eventName = combatEventBossStateServer.eventName;
		CombatEventManager.Instance.CombatEventBoss.currentCompartment = combatEventBossStateServer.currentCompartment;
		CombatEventManager.Instance.CombatEventBoss.isFistTimeFighting = combatEventBossStateServer.isFistTimeFighting;
		// The loop runs over the server's enemy count and updates the existing local enemies at
		// the same positions in place.
		int count = combatEventBossStateServer.listEnemies.Count;
		for (int i = 0; i < count; i++)
		{
			CombatEventManager.Instance.CombatEventBoss.listEnemies[i].id = combatEventBossStateServer.listEnemies[i].id;
			CombatEventManager.Instance.CombatEventBoss.listEnemies[i].currentHp = combatEventBossStateServer.listEnemies[i].currentHp;
			CombatEventManager.Instance.CombatEventBoss.listEnemies[i].isCollectReward = combatEventBossStateServer.listEnemies[i].isCollectReward;
			CombatEventManager.Instance.CombatEventBoss.listEnemies[i].state = (EnemyStates)Enum.Parse(typeof(EnemyStates), combatEventBossStateServer.listEnemies[i].state);
		}
		// Runs after all enemies have been written.
		CombatEventManager.Instance.CheckHpGunStock();
	}

	public static void SetCombatEventEnergy(int number)
	{
		// Assigns the count directly rather than by difference, then saves it.
		CombatEventManager.Instance.numberOfEventEnergy = number;
		CombatEventManager.Instance.SaveNumberOfEnergy();
	}

	public static void SetCombatDatumPoint(int datum)
	{
		CombatEventManager.Instance.SetDatumPointGot(datum);
	}

	public static void SetCombatEnergyPerDay(XmasBellGetInfoServer combarEnergyPerDay)
	{
		// The bell field of the shared record type carries the energy amount here.
		CombatEventManager.Instance.SetEnergyGotPerDay(DateTime.FromFileTime(combarEnergyPerDay.currentDate), combarEnergyPerDay.bell);
	}

	public static void SetShopRankOffer(ShopRankOfferInfoServer offer)
	{
		ShopHandler.Instance.ShopRankOffer.currentRankSellInShop = offer.currentRankSellInShop;
		ShopHandler.Instance.ShopRankOffer.listRankBought = offer.listRankBought;
		// The sell date goes through file-time conversion, and the record is saved after all three
		// fields are set.
		ShopHandler.Instance.ShopRankOffer.lastSellDate = DateTime.FromFileTime(offer.lastSellDate);
		ShopHandler.Instance.SaveShopRankOffer();
	}

	public static void SetBombardingTopLeagueScore(int score)
	{
		// This and the methods below hand the value straight to the leaderboard handler without
		// changing it.
		FakeLeaderboardHandler.Instance.SetBombardingTopLeagueScore(score);
	}

	public static void SetProtectTopLeagueScore(int score)
	{
		FakeLeaderboardHandler.Instance.SetProtectTopLeagueScore(score);
	}

	public static void SetEventTopLeagueScore(int score)
	{
		FakeLeaderboardHandler.Instance.SetEventTopLeagueScore(score);
	}

	public static void SetBombardingAchievement(AchievementInfoServer achieve)
	{
		FakeLeaderboardHandler.Instance.SetBombardingAchievement(achieve);
	}

	public static void SetProtectAchievement(AchievementInfoServer achieve)
	{
		FakeLeaderboardHandler.Instance.SetProtectAchievement(achieve);
	}

	public static void SetEventAchievement(AchievementInfoServer achieve)
	{
		FakeLeaderboardHandler.Instance.SetEventAchievement(achieve);
	}
}
