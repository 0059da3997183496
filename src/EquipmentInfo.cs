using System;
using Newtonsoft.Json;

/// <summary>
/// The player's copy of one aircraft, wingman or device: rank (stars), level inside the rank,
/// modules collected, crafts made and ownership state, saved under "&lt;type&gt;_&lt;kind&gt;". The
/// fixed part (prices, required pilot rank, stats) is its sheet row. Base of AircraftInfo,
/// WingmanInfo and DeviceInfo.
/// </summary>
public abstract class EquipmentInfo<TKind> where TKind : struct, Enum
{
	public const int MaxRank = 5;
	public const int MaxLevel = 5;

	/// <summary>
	/// One row of the kind's sheet (src/Resources).
	/// </summary>
	[Serializable]
	public class Row
	{
		public TKind id;
		public string name;
		public int pilotRank;
		public bool isEvent;
		public int gold;
		public int gem;
		public int moduleCraft;
		public int upgradeGold;
		public int[] stats;
		public string preview;
	}

	public TKind id;
	public int rank;
	public int subrank;
	public EquipmentState state;
	public int module;
	public int craft;

	[JsonIgnore] public Row data;
	/// <summary>
	/// Set by the handler: raises its module event, refreshes its server list.
	/// </summary>
	[JsonIgnore] internal Action<TKind, int> moduleChanged;
	[JsonIgnore] internal Action saved;

	public int GetRank()
	{
		return rank;
	}
	public void SetRank(int value)
	{
		rank = value;
	}
	public void SetSubrank(int value)
	{
		subrank = value;
	}
	public void SetState(EquipmentState value)
	{
		state = value;
	}
	public void SetModule(int value)
	{
		module = value;
	}
	public void SetCraft(int value)
	{
		craft = value;
	}

	public void Save()
	{
		SaveLoadHandler.Save(GetType().Name + "_" + id, this);
		if (saved != null)
		{
			saved();
		}
	}

	/// <summary>
	/// Adds modules (a shop purchase or a reward), saves and raises the module event.
	/// </summary>
	public void AddModule(int amount)
	{
		module += amount;
		Save();
		if (moduleChanged != null)
		{
			moduleChanged(id, module);
		}
	}

	public bool IsMaxUpgrade
	{
		get
		{
			return rank >= MaxRank && subrank >= MaxLevel;
		}
	}

	/// <summary>
	/// Upgrade steps taken: each rank has levels 0 to MaxLevel.
	/// </summary>
	private int Step
	{
		get
		{
			return rank * (MaxLevel + 1) + subrank;
		}
	}

	/// <summary>
	/// Gold for the next upgrade step; every step costs one more row price.
	/// </summary>
	public int UpgradePrice
	{
		get
		{
			return data.upgradeGold * (Step + 1);
		}
	}

	/// <summary>
	/// A stat grows by a tenth of its base per upgrade step.
	/// </summary>
	public int GetStat(int index)
	{
		return data.stats[index] + data.stats[index] * Step / 10;
	}

	/// <summary>
	/// Locking turns Unlocked once the pilot reaches the row's rank (event kinds wait for their event).
	/// </summary>
	public void CheckUnlock(int pilotRank)
	{
		if (state == EquipmentState.Locking && !data.isEvent && pilotRank >= data.pilotRank)
		{
			state = EquipmentState.Unlocked;
			Save();
		}
	}

	public StatePlaneUpgrade GetStatePlane(bool inCurrentSlot)
	{
		if (state == EquipmentState.Bought)
		{
			return inCurrentSlot ? StatePlaneUpgrade.Selected : StatePlaneUpgrade.Bought;
		}
		if (data.isEvent)
		{
			return StatePlaneUpgrade.Event;
		}
		if (state == EquipmentState.Locking)
		{
			return StatePlaneUpgrade.Lock;
		}
		return module >= data.moduleCraft ? StatePlaneUpgrade.Craft : StatePlaneUpgrade.Sell;
	}

	/// <summary>
	/// Levels up to MaxLevel, then the next rank starts at level 0.
	/// </summary>
	public void Upgrade()
	{
		if (subrank < MaxLevel)
		{
			subrank++;
		}
		else
		{
			rank++;
			subrank = 0;
		}
		Save();
	}

	/// <summary>
	/// Spends the row's modules on crafting it.
	/// </summary>
	public void Craft()
	{
		module -= data.moduleCraft;
		craft++;
		state = EquipmentState.Bought;
		Save();
		if (moduleChanged != null)
		{
			moduleChanged(id, module);
		}
	}
}
