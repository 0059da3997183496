/*
 * Routes the generic hangar page to uiSelectAircraftManager, whose selected index and cached
 * aircraft list all aircraft pages share. The middle page's SetupUIGlobal fills the manager's info
 * and buttons for that index, and each side page's SetupUISelf shows only its own icon.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A detail page of the aircraft list (see ItemEquipmentWrap).
/// </summary>
public class ItemAircraftWrap : ItemEquipmentWrap<AircraftKind, AircraftInfo>
{
	/// <summary>
	/// Every override reads through this, so it must be assigned before the page is reset or
	/// clicked.
	/// </summary>
	public UISelectAircraftManager uiSelectAircraftManager;
	/// <summary>
	/// Side pages get it one frame after the middle page: with 5 aircraft and selected index 0, the
	/// left page gets (0 - 1 + 5) % 5 = 4, and the right page gets 1.
	/// </summary>
	public int tempIndexAircraft;
	public Image imgIconAircraft;

	protected override int TempIndex
	{
		get
		{
			return tempIndexAircraft;
		}
		set
		{
			tempIndexAircraft = value;
		}
	}
	protected override int SelectedIndex
	{
		get
		{
			return uiSelectAircraftManager.indexSelectAircraft;
		}
		set
		{
			uiSelectAircraftManager.indexSelectAircraft = value;
		}
	}
	protected override List<AircraftInfo> List
	{
		get
		{
			return uiSelectAircraftManager.listAircraftInfoCache;
		}
	}
	protected override ScrollLoopManager Manager
	{
		get
		{
			return uiSelectAircraftManager;
		}
	}
	protected override TryEquipment TryKind
	{
		get
		{
			return TryEquipment.TryAircraft;
		}
	}
	protected override bool IsInSlot(SlotInfo slot, AircraftKind kind)
	{
		return slot.CheckUsingAircraftKind(kind);
	}
	protected override void SetHolding(SlotInfo slot, int kind)
	{
		slot.SetAircraftHoldingInInt(kind);
	}

	/// <summary>
	/// Fills the manager's info fields for its selected aircraft and shows its action.
	/// </summary>
	public override void SetupUIGlobal()
	{
		var m = uiSelectAircraftManager;
		AircraftInfo info = Selected;
		m.txtNameAircraft.text = info.data.name;
		m.txtValueInfo1.SetText("{0}", info.GetStat(0));
		m.txtValueInfo2.SetText("{0}", info.GetStat(1));
		m.txtValueInfo3.SetText("{0}", info.GetStat(2));
		m.txtValueInfo4.SetText("{0}", info.GetStat(3));
		m.txtPreviewAttack.text = info.data.preview;
		// The preview button shows only when the manager finds a preview for this kind, which is a
		// result of 0 or more.
		m.btnPreviewAttack.gameObject.SetActive(m.CheckPreviewAttackKind(info.id) >= 0);
		m.sliderBarStar.value = info.GetRank();
		m.sliderBarLevel.value = info.subrank;
		m.txtValueUpgrade.SetText("{0}", info.UpgradePrice);
		m.txtCountModule.SetText("{0}", info.module);
		m.txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenAircraft);
		m.txtValueModuleCraft.SetText("{0}/{1}", info.module, info.data.moduleCraft);
		m.txtValueBuyGem.SetText("{0}", info.data.gem);
		m.txtValueBuyGold.SetText("{0}", info.data.gold);
		m.imgRankUnlockAircaft.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[info.data.pilotRank];
		WireActions(m.btnBuyPlaneByGem, m.btnBuyPlaneByGold, m.btnCraftPlane, m.btnUseAircraft, m.btnUpgrade,
			m.btnTryItNow, m.btnOpenLockEvent);
		m.CheckStatePlane(GetState(info));
	}

	public override void SetupUISelf()
	{
		// The aircraft's enum value indexes iconAircraftKinds, so that array must follow the
		// AircraftKind order.
		imgIconAircraft.sprite = ResourceChapter.Instance.iconAircraftKinds[(int)List[tempIndexAircraft].id];
		imgIconAircraft.SetNativeSize();
	}
}
