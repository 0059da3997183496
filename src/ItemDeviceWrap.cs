/*
 * Routes the generic hangar page to uiSelectDeviceManager, whose selected index and cached device
 * list all device pages share. SetupUIGlobal, run by the middle page, fills the manager's info and
 * buttons, and SetupUISelf, run by side pages, shows only their own icon.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A detail page of the device list (see ItemEquipmentWrap).
/// </summary>
public class ItemDeviceWrap : ItemEquipmentWrap<DeviceKind, DeviceInfo>
{
	/// <summary>
	/// Every override reads through this, so it must be assigned before the page is reset or
	/// clicked.
	/// </summary>
	public UISelectDeviceManager uiSelectDeviceManager;
	/// <summary>
	/// Stays at its inspector value on the middle page; only side pages overwrite it from the
	/// selected index.
	/// </summary>
	public int tempIndexDevice;
	public Image imgIconDevice;

	protected override int TempIndex
	{
		get
		{
			return tempIndexDevice;
		}
		set
		{
			tempIndexDevice = value;
		}
	}
	protected override int SelectedIndex
	{
		get
		{
			return uiSelectDeviceManager.indexSelectDevice;
		}
		set
		{
			uiSelectDeviceManager.indexSelectDevice = value;
		}
	}
	protected override List<DeviceInfo> List
	{
		get
		{
			return uiSelectDeviceManager.listDeviceInfoCache;
		}
	}
	protected override ScrollLoopManager Manager
	{
		get
		{
			return uiSelectDeviceManager;
		}
	}
	protected override TryEquipment TryKind
	{
		get
		{
			return TryEquipment.TryDevice;
		}
	}
	protected override bool IsInSlot(SlotInfo slot, DeviceKind kind)
	{
		return slot.CheckUsingDeviceKind(kind);
	}
	protected override void SetHolding(SlotInfo slot, int kind)
	{
		slot.SetDeviceHoldingInInt(kind);
	}

	/// <summary>
	/// Fills the manager's info fields for its selected device and shows its action.
	/// </summary>
	public override void SetupUIGlobal()
	{
		var m = uiSelectDeviceManager;
		DeviceInfo info = Selected;
		m.txtNameDevice.text = info.data.name;
		// One stat per text field: with three fields, GetStat gets 0, 1 and 2, so the field count
		// sets how many stats show.
		for (int i = 0; i < m.txtValueInfos.Length; i++)
		{
			m.txtValueInfos[i].SetText("{0}", info.GetStat(i));
		}
		m.sliderBarStar.value = info.GetRank();
		m.sliderBarLevel.value = info.subrank;
		m.txtValueUpgrade.SetText("{0}", info.UpgradePrice);
		m.txtCountModule.SetText("{0}", info.module);
		m.txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenDevice);
		m.txtValueModuleCraft.SetText("{0}/{1}", info.module, info.data.moduleCraft);
		m.txtValueBuyGem.SetText("{0}", info.data.gem);
		m.txtValueBuyGold.SetText("{0}", info.data.gold);
		m.imgRankUnlockDevice.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[info.data.pilotRank];
		WireActions(m.btnBuyPlaneByGem, m.btnBuyPlaneByGold, m.btnCraftPlane, m.btnUseDevice, m.btnUpgrade,
			m.btnTryItNow, m.btnOpenLockEvent);
		m.CheckStatePlane(GetState(info));
	}

	public override void SetupUISelf()
	{
		// The device's enum value indexes iconDeviceKinds, so that array must follow the
		// DeviceKind order.
		imgIconDevice.sprite = ResourceChapter.Instance.iconDeviceKinds[(int)List[tempIndexDevice].id];
		imgIconDevice.SetNativeSize();
	}
}
