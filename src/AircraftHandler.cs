using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The player's aircraft, from the sheet "AircraftSheet". A new player owns the aircraft that
/// PlayerDefaults puts in the first squad slot ("aircraftInFirstSlot").
/// </summary>
public class AircraftHandler : EquipmentHandler<AircraftHandler, AircraftKind, AircraftInfo>
{
	/// <summary>
	/// (kind, its module count) after the count changes.
	/// </summary>
	public static event Action<AircraftKind, int> OnModuleAircraftChanged;

	/// <summary>
	/// What the server gets; rebuilt by SetDataForServer after every save.
	/// </summary>
	public List<EquipmentInfoServer> listAircraftsInfoServer;

	protected override string SheetName
	{
		get
		{
			return "AircraftSheet";
		}
	}

	protected override void RaiseModuleChanged(AircraftKind kind, int count)
	{
		if (OnModuleAircraftChanged != null)
		{
			OnModuleAircraftChanged(kind, count);
		}
	}

	public override void SetDataForServer()
	{
		listAircraftsInfoServer = GetListServer();
	}

	protected override EquipmentState NewPlayerState(AircraftKind kind)
	{
		return kind.ToString() == JObject.Parse(Resources.Load<TextAsset>("PlayerDefaults").text)["aircraftInFirstSlot"].ToString()
			? EquipmentState.Bought
			: EquipmentState.Locking;
	}

	public AircraftInfo GetAircraftInfo(AircraftKind kind)
	{
		return GetInfo(kind);
	}

	public int GetIndexOfAircraftOnListAfterSort(int kind)
	{
		return GetIndexOfOnListAfterSort(kind);
	}
}
