using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One detail page of a hangar list, paged by the manager's ScrollSnapWrap like ItemChapterWrap:
/// the page at x = 0 sets the manager's selected index and fills the manager's info, the side pages
/// show the previous and next item of the sorted list (wrapping). It also carries the action
/// buttons' work on the selected item. Base of ItemAircraftWrap, ItemWingmanWrap, ItemDeviceWrap.
/// </summary>
public abstract class ItemEquipmentWrap<TKind, TInfo> : MonoBehaviour
	where TKind : struct, Enum
	where TInfo : EquipmentInfo<TKind>
{
	/// <summary>
	/// The scene that flies the tried equipment.
	/// </summary>
	public const string TryScene = "LevelTryEquipment";

	private RectTransform rectTransform;

	/// <summary>
	/// This page's item on the manager's sorted list.
	/// </summary>
	protected abstract int TempIndex { get; set; }

	/// <summary>
	/// The manager's selected index, the item its info fields show.
	/// </summary>
	protected abstract int SelectedIndex { get; set; }

	protected abstract List<TInfo> List { get; }
	protected abstract ScrollLoopManager Manager { get; }
	protected abstract TryEquipment TryKind { get; }
	protected abstract bool IsInSlot(SlotInfo slot, TKind kind);
	protected abstract void SetHolding(SlotInfo slot, int kind);

	public abstract void SetupUIGlobal();
	public abstract void SetupUISelf();

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	public void ResetIndexWrap()
	{
		if (rectTransform.anchoredPosition3D.x == 0)
		{
			SelectedIndex = TempIndex;
			SetupUIGlobal();
		}
		else
		{
			StartCoroutine(DelayResetIndexWrap());
		}
	}

	public void ActiveDelayResetIndexWrap()
	{
		StartCoroutine(DelayResetIndexWrap());
	}

	/// <summary>
	/// One frame later, so the middle page has set the selected index first.
	/// </summary>
	private IEnumerator DelayResetIndexWrap()
	{
		yield return null;
		int count = List.Count;
		if (rectTransform.anchoredPosition3D.x < 0)
		{
			TempIndex = (SelectedIndex - 1 + count) % count;
		}
		else if (rectTransform.anchoredPosition3D.x > 0)
		{
			TempIndex = (SelectedIndex + 1) % count;
		}
		SetupUISelf();
	}

	protected TInfo Selected
	{
		get
		{
			return List[SelectedIndex];
		}
	}

	protected StatePlaneUpgrade GetState(TInfo info)
	{
		return info.GetStatePlane(IsInSlot(SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot), info.id));
	}

	/// <summary>
	/// Points the manager's action buttons at the selected item.
	/// </summary>
	protected void WireActions(Button buyByGem, Button buyByGold, Button craft, Button use, Button upgrade,
		Button tryItNow, Button openLockEvent)
	{
		TInfo info = Selected;
		Wire(buyByGem, () => Buy(info, true));
		Wire(buyByGold, () => Buy(info, false));
		Wire(craft, () => Act(info.Craft));
		Wire(use, () =>
		{
			SlotInfo slot = SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot);
			SetHolding(slot, Convert.ToInt32(info.id));
			slot.Save();
			Refresh();
		});
		Wire(upgrade, () =>
		{
			if (Spend(false, info.UpgradePrice))
			{
				Act(info.Upgrade);
			}
		});
		Wire(tryItNow, () =>
		{
			GameStatistic.Instance.equipmentKind = TryKind;
			GameStatistic.Instance.kindOfModuleToTry = Convert.ToInt32(info.id);
			LoadingManager.Instance.LoadingSceneWithAnimation(TryScene);
		});
		Wire(openLockEvent, () => ZUIManager.Instance.OpenPopup("UI-EventCarnival"));
		upgrade.interactable = info.state == EquipmentState.Bought && !info.IsMaxUpgrade;
	}

	private static void Wire(Button button, UnityAction action)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}

	private void Buy(TInfo info, bool byGem)
	{
		if (Spend(byGem, byGem ? info.data.gem : info.data.gold))
		{
			info.SetState(EquipmentState.Bought);
			Act(info.Save);
		}
	}

	/// <summary>
	/// Takes the price; with too little it takes nothing and tells the player.
	/// </summary>
	private static bool Spend(bool gem, int price)
	{
		GameUnitWrapper units = GameUnitWrapper.Instance;
		if ((gem ? units.Gem : units.Money) < price)
		{
			PopupBounce.Instance.SetContentPopupBounce(gem
				? ScriptLocalization.key_not_enough_gem
				: ScriptLocalization.key_not_enough_gold);
			return false;
		}
		if (gem)
		{
			units.MinusGem(price);
		}
		else
		{
			units.AddMoney(-price);
		}
		return true;
	}

	private void Act(Action change)
	{
		change();
		Refresh();
	}

	/// <summary>
	/// Redraws the manager's info and the shown rows (can-buy mark, slot number, stars).
	/// </summary>
	private void Refresh()
	{
		SetupUIGlobal();
		Manager.mLoopListView.RefreshAllShownItem();
	}
}
