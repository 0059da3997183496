using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps the player's infos of one equipment type, one per row of its sheet, loaded from the save
/// or, for a new player, made from the row (NewPlayerState). Base of
/// AircraftHandler, WingmanHandler and DeviceHandler.
/// </summary>
public abstract class EquipmentHandler<THandler, TKind, TInfo> : Singleton<THandler>
	where THandler : EquipmentHandler<THandler, TKind, TInfo>
	where TKind : struct, Enum
	where TInfo : EquipmentInfo<TKind>, new()
{
	private List<TInfo> infos;

	/// <summary>
	/// The sheet's name in src/Resources.
	/// </summary>
	protected abstract string SheetName { get; }

	protected abstract void RaiseModuleChanged(TKind kind, int count);

	public abstract void SetDataForServer();

	protected virtual EquipmentState NewPlayerState(TKind kind)
	{
		return EquipmentState.Locking;
	}

	protected List<TInfo> Infos
	{
		get
		{
			if (infos == null)
			{
				infos = Load();
			}
			return infos;
		}
	}

	private List<TInfo> Load()
	{
		var rows = JsonConvert.DeserializeObject<List<EquipmentInfo<TKind>.Row>>(
			Resources.Load<TextAsset>(SheetName).text);
		var loaded = new List<TInfo>();
		foreach (var row in rows)
		{
			string key = typeof(TInfo).Name + "_" + row.id;
			TInfo info = SaveLoadHandler.Exist(key)
				? SaveLoadHandler.Load<TInfo>(key)
				: new TInfo { id = row.id, state = NewPlayerState(row.id) };
			info.data = row;
			info.moduleChanged = RaiseModuleChanged;
			info.saved = SetDataForServer;
			loaded.Add(info);
		}
		return loaded;
	}

	public TInfo GetInfo(TKind kind)
	{
		return Infos.First(info => info.id.Equals(kind));
	}

	/// <summary>
	/// Owned first, then the sheet's order. Unlocks what the pilot's rank now reaches.
	/// </summary>
	public List<TInfo> GetListAfterSort()
	{
		int pilotRank = UserInfoHandler.Instance.UserInfo.pilotRank;
		foreach (var info in Infos)
		{
			info.CheckUnlock(pilotRank);
		}
		return Infos.OrderBy(info => info.state == EquipmentState.Bought ? 0 : 1).ToList();
	}

	/// <summary>
	/// Position of the kind (as its number) in GetListAfterSort, -1 if the sheet lacks it.
	/// </summary>
	public int GetIndexOfOnListAfterSort(int kind)
	{
		return GetListAfterSort().FindIndex(info => Convert.ToInt32(info.id) == kind);
	}

	protected List<EquipmentInfoServer> GetListServer()
	{
		return Infos.Select(info => new EquipmentInfoServer
		{
			id = Convert.ToInt32(info.id),
			rank = info.rank,
			subRank = info.subrank,
			state = info.state.ToString(),
			moduleNumber = info.module,
			craftNumber = info.craft
		}).ToList();
	}
}
