using System;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The Xmas (Carnival) event: its dates and offer from the XmasEvent data file, the bells the player
/// holds, the bells got per day and the datum point rewards claimed.
/// </summary>
public class XmasEventManager : Singleton<XmasEventManager>
{
	[Serializable]
	public class XmasBellGetInfo
	{
		public DateTime currentDate;
		public int numberOfBellGetPerday;
	}

	EventSchedule schedule;
	int numberOfBell;
	int rewardDatumPointClaimed;

	public XmasBellGetInfo XmasBellInfo;
	public int NumberOfBell
	{
		get
		{
			return numberOfBell;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		schedule = JsonConvert.DeserializeObject<EventSchedule>(Resources.Load<TextAsset>("XmasEvent").text);
		XmasBellInfo = SaveLoadHandler.Load<XmasBellGetInfo>("XmasBellGetInfo") ?? new XmasBellGetInfo { currentDate = DateTime1945.Now.Date };
		numberOfBell = SaveLoadHandler.Load<int>("NumberOfBell");
		rewardDatumPointClaimed = SaveLoadHandler.Load<int>("RewardDatumPointClaimed");
	}

	public bool IsEventOpen()
	{
		return schedule.IsOpen;
	}
	public bool IsInEvent()
	{
		return schedule.IsIn;
	}
	public bool IsEventClosed()
	{
		return schedule.IsClosed;
	}
	public DateTime GetStartDate()
	{
		return schedule.startDate;
	}

	/// <summary>
	/// The event's offer while the event runs, else null.
	/// </summary>
	public OfferKind? GetOffer()
	{
		return IsInEvent() ? schedule.offer : (OfferKind?)null;
	}

	public void SaveXmasBellGetInfo()
	{
		SaveLoadHandler.Save("XmasBellGetInfo", XmasBellInfo);
	}

	public void SetBell(int amount)
	{
		numberOfBell = amount;
	}
	public void SaveNumberOfBell()
	{
		SaveLoadHandler.Save("NumberOfBell", numberOfBell);
	}

	public void SetRewardDatumPointClaimed(int datum)
	{
		rewardDatumPointClaimed = datum;
	}
	public int GetRewardDatumPointClaimed()
	{
		return rewardDatumPointClaimed;
	}
	public void SaveRewardDatumPointClaimed()
	{
		SaveLoadHandler.Save("RewardDatumPointClaimed", rewardDatumPointClaimed);
	}
}
