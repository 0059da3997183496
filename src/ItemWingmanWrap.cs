/*
 * Routes the generic hangar page to uiSelectWingmanManager, whose selected index and cached
 * wingman list all wingman pages share. The middle page's SetupUIGlobal fills the manager's info
 * and buttons for that index, and each side page's SetupUISelf shows only its own icon.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A detail page of the wingman list (see ItemEquipmentWrap).
/// </summary>
public class ItemWingmanWrap : ItemEquipmentWrap<WingmanKind, WingmanInfo>
{
	/// <summary>
	/// Every override reads through this, so it must be assigned before the page is reset or
	/// clicked.
	/// </summary>
	public UISelectWingmanManager uiSelectWingmanManager;
	/// <summary>
	/// Side pages get it one frame after the middle page: with 3 wingmen and selected index 2, the
	/// left page gets 1 and the right page gets (2 + 1) % 3 = 0.
	/// </summary>
	public int tempIndexWingman;
	public Image imgIconWingman;

	protected override int TempIndex
	{
		get
		{
			return tempIndexWingman;
		}
		set
		{
			tempIndexWingman = value;
		}
	}
	protected override int SelectedIndex
	{
		get
		{
			return uiSelectWingmanManager.indexSelectWingman;
		}
		set
		{
			uiSelectWingmanManager.indexSelectWingman = value;
		}
	}
	protected override List<WingmanInfo> List
	{
		get
		{
			return uiSelectWingmanManager.listWingmanInfoCache;
		}
	}
	protected override ScrollLoopManager Manager
	{
		get
		{
			return uiSelectWingmanManager;
		}
	}
	protected override TryEquipment TryKind
	{
		get
		{
			return TryEquipment.TryWingman;
		}
	}
	protected override bool IsInSlot(SlotInfo slot, WingmanKind kind)
	{
		return slot.CheckUsingWingmanKind(kind);
	}
	protected override void SetHolding(SlotInfo slot, int kind)
	{
		slot.SetWingmanHoldingInInt(kind);
	}

	/// <summary>
	/// Fills the manager's info fields for its selected wingman and shows its action.
	/// </summary>
	public override void SetupUIGlobal()
	{
		var m = uiSelectWingmanManager;
		WingmanInfo info = Selected;
		m.txtNameWingman.text = info.data.name;
		m.txtValueInfo1.SetText("{0}", info.GetStat(0));
		m.txtValueInfo2.SetText("{0}", info.GetStat(1));
		m.txtValueInfo3.SetText("{0}", info.GetStat(2));
		m.txtPreviewAttack.text = info.data.preview;
		// The preview button shows only when the manager finds a preview for this kind, which is a
		// result of 0 or more.
		m.btnPreviewAttack.gameObject.SetActive(m.CheckPreviewAttackKind(info.id) >= 0);
		m.sliderBarStar.value = info.GetRank();
		m.sliderBarLevel.value = info.subrank;
		m.txtValueUpgrade.SetText("{0}", info.UpgradePrice);
		m.txtCountModule.SetText("{0}", info.module);
		m.txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenWingman);
		m.txtValueModuleCraft.SetText("{0}/{1}", info.module, info.data.moduleCraft);
		m.txtValueBuyGem.SetText("{0}", info.data.gem);
		m.txtValueBuyGold.SetText("{0}", info.data.gold);
		m.imgRankUnlockWingman.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[info.data.pilotRank];
		WireActions(m.btnBuyPlaneByGem, m.btnBuyPlaneByGold, m.btnCraftPlane, m.btnUseWingman, m.btnUpgrade,
			m.btnTryItNow, m.btnOpenLockEvent);
		m.CheckStatePlane(GetState(info));
	}

	public override void SetupUISelf()
	{
		// The wingman's enum value indexes iconWingManKinds, so that array must follow the
		// WingmanKind order.
		imgIconWingman.sprite = ResourceChapter.Instance.iconWingManKinds[(int)List[tempIndexWingman].id];
		imgIconWingman.SetNativeSize();
	}
}
