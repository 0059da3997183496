/*
 * Holds menu session state and sends the player's whole state to the game server. Awake makes one
 * id per install and loads it into deviceID. IsHasEvent merges the two event managers into one
 * answer. UpdateToServer builds one dictionary from ServerClassConverter's getters plus
 * logForServer, serializes it with Json.NET, hands the text to GameServer.Send, then empties the
 * log. Each send therefore carries only what was logged since the previous send.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using Newtonsoft.Json;

/// <summary>
/// Session state shared by the menus (what equipment is being tried, first open) and the sync with
/// the game server: UpdateToServer sends the player's state with the log of what changed.
/// </summary>
public class GameStatistic : PersistentSingleton<GameStatistic>
{
	/// <summary>
	/// Set in Awake from the saved id, so read it only after Awake has run.
	/// </summary>
	public string deviceID;
	/// <summary>
	/// Goes out as the "log" field of the next UpdateToServer, which then empties it.
	/// </summary>
	public string logForServer = string.Empty;
	/// <summary>
	/// None while no equipment is being tried.
	/// </summary>
	public TryEquipment equipmentKind = TryEquipment.None;
	public int kindOfModuleToTry;
	public bool isFirstTimeOpen;

	protected override void Awake()
	{
		// Runs the singleton's own setup before the id is read.
		base.Awake();
		// One id per install, made on the first run.
		if (!SaveLoadHandler.Exist("DeviceID"))
		{
			SaveLoadHandler.Save("DeviceID", Guid.NewGuid().ToString("N"));
		}
		// Read back from the save in both cases, so the field always matches what is stored; "N"
		// gives 32 hex digits with no hyphens.
		deviceID = SaveLoadHandler.Load<string>("DeviceID");
	}

	/// <summary>
	/// True while the Xmas or the combat event is in progress.
	/// </summary>
	public bool IsHasEvent()
	{
		// Either manager being in its event is enough; the event league runs only while this is
		// true.
		return XmasEventManager.Instance.IsInEvent() || CombatEventManager.Instance.IsInEvent();
	}

	/// <summary>
	/// Sends what ServerClassConverter reads, with logForServer, to the game server and clears the log.
	/// </summary>
	public void UpdateToServer()
	{
		// Keys are the field names the server reads; each value is serialized by Json.NET in
		// whatever shape the converter returns.
		var payload = new Dictionary<string, object>
		{
			{ "deviceId", ServerClassConverter.GetDeviceId() },
			{ "fbId", ServerClassConverter.GetFBId() },
			{ "language", ServerClassConverter.GetLanguage() },
			{ "mobileDeviceInfo", ServerClassConverter.GetMobileDeviceInfo() },
			{ "userName", ServerClassConverter.GetUserName() },
			{ "money", ServerClassConverter.GetMoney() },
			{ "gem", ServerClassConverter.GetGem() },
			{ "energy", ServerClassConverter.GetEnergy() },
			{ "goldenModule", ServerClassConverter.GetGoldenModule() },
			{ "userInfo", ServerClassConverter.GetUserInfoServer() },
			{ "campaignLevel", ServerClassConverter.GetCampaignLevelServer() },
			{ "campaignChapter", ServerClassConverter.GetCampaignServerChapter() },
			{ "maxLevel", ServerClassConverter.GetMaxLevel() },
			{ "xmasBellInfo", ServerClassConverter.GetXmasBellInfoServer() },
			{ "numberOfEventEnergy", ServerClassConverter.GetNumberOfEventEnergy() },
			{ "rewardEventDatumPoint", ServerClassConverter.GetRewardEventDatumPoint() },
			{ "aircraftInfo", ServerClassConverter.GetListAircraftInfo() },
			{ "wingmanInfo", ServerClassConverter.GetListWingmanInfo() },
			{ "deviceInfo", ServerClassConverter.GetListDeviceInfo() },
			{ "subscriptionOffer", ServerClassConverter.GetSubscriptionOfferServer() },
			{ "bombardingTurnNumberRemain", ServerClassConverter.GetBombardingTurnNumberRemain() },
			{ "protectTurnNumberRemain", ServerClassConverter.GetProtectTurnNumberRemain() },
			{ "dailyRewardDate", ServerClassConverter.GetDailyRewardDateServer() },
			{ "boostInfo", ServerClassConverter.GetBoostInfoServer() },
			{ "slotInfo", ServerClassConverter.GetSlotInfoServer() },
			{ "quest", ServerClassConverter.GetQuestServer() },
			{ "combatEventBossState", ServerClassConverter.GetCombatEventBossStateServer() },
			{ "numberOfCombatEventEnergy", ServerClassConverter.GetNumberOfCombatEventEnergy() },
			{ "combatDatumPoint", ServerClassConverter.GetCombatDatumPoint() },
			{ "combatEnergyPerDay", ServerClassConverter.GetCombatEnergyPerDay() },
			{ "shopRankOffer", ServerClassConverter.GetShopRankOffer() },
			{ "bombardingTopLeagueScore", ServerClassConverter.GetBombardingTopLeagueScore() },
			{ "protectTopLeagueScore", ServerClassConverter.GetProtectTopLeagueScore() },
			{ "eventTopLeagueScore", ServerClassConverter.GetEventTopLeagueScore() },
			{ "bombardingAchievement", ServerClassConverter.GetBombardingAchievement() },
			{ "protectAchievement", ServerClassConverter.GetProtectAchievement() },
			{ "eventAchievement", ServerClassConverter.GetEventAchievement() },
			{ "log", logForServer }
		};
		GameServer.Send(JsonConvert.SerializeObject(payload));
		// Cleared once Send returns; Send's result is not checked here.
		logForServer = string.Empty;
	}
}
