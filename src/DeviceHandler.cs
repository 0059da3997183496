using System;
using System.Collections.Generic;

/// <summary>
/// The player's devices, from the sheet "DeviceSheet".
/// </summary>
public class DeviceHandler : EquipmentHandler<DeviceHandler, DeviceKind, DeviceInfo>
{
	/// <summary>
	/// (kind, its module count) after the count changes.
	/// </summary>
	public static event Action<DeviceKind, int> OnModuleChanged;

	/// <summary>
	/// What the server gets; rebuilt by SetDataForServer after every save.
	/// </summary>
	public List<EquipmentInfoServer> listDeviceInfoServer;

	protected override string SheetName
	{
		get
		{
			return "DeviceSheet";
		}
	}

	protected override void RaiseModuleChanged(DeviceKind kind, int count)
	{
		if (OnModuleChanged != null)
		{
			OnModuleChanged(kind, count);
		}
	}

	public override void SetDataForServer()
	{
		listDeviceInfoServer = GetListServer();
	}

	public DeviceInfo GetDeviceInfo(DeviceKind kind)
	{
		return GetInfo(kind);
	}
}
