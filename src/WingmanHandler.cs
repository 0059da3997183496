using System;
using System.Collections.Generic;

/// <summary>
/// The player's wingmen, from the sheet "WingmanSheet".
/// </summary>
public class WingmanHandler : EquipmentHandler<WingmanHandler, WingmanKind, WingmanInfo>
{
	/// <summary>
	/// (kind, its module count) after the count changes.
	/// </summary>
	public static event Action<WingmanKind, int> OnModuleChanged;

	/// <summary>
	/// What the server gets; rebuilt by SetDataForServer after every save.
	/// </summary>
	public List<EquipmentInfoServer> listWingmanInfoServer;

	protected override string SheetName
	{
		get
		{
			return "WingmanSheet";
		}
	}

	protected override void RaiseModuleChanged(WingmanKind kind, int count)
	{
		if (OnModuleChanged != null)
		{
			OnModuleChanged(kind, count);
		}
	}

	public override void SetDataForServer()
	{
		listWingmanInfoServer = GetListServer();
	}

	public WingmanInfo GetWingmanInfo(WingmanKind kind)
	{
		return GetInfo(kind);
	}
}
