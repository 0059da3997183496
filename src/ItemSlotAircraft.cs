/*
 * Shows one recycled row of the looped aircraft list. SetItemData binds the row to the manager's
 * listAircraftInfoCache entry at itemIndex and registers the row in the manager's list. The row
 * marks itself selected when its index matches, picks its icon by the aircraft kind's integer
 * value and tints it by purchase state. It also shows the rank on a slider and the number of the
 * slot that uses the aircraft. A click passes the index back to the manager. One tutorial step is
 * also advanced here.
 */
using System;
using Coffee.UIExtensions;
using JetBrains.Annotations;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotAircraft : ScrollLoopSubItem
{
	public Button btnOpenDetailAircraft;
	public Image cursorSelect;

	public Slider sliderStar;
	
	public Image imgIconSlot;
	public UIEffect imgEffectIconSlot;
	public GameObject objIconCanBuy;
	public GameObject objNumberSlot;
	public TextMeshProUGUI txtNumberSlot;

	private UISelectAircraftManager uiSelectAircraftManager;

	private AircraftInfo aircraftInfo;

	private AircraftKind aircraftKindCache;

	private int indexRealAircraft;

	public override void Init(ScrollLoopManager input)
	{
		base.Init(input);
		// The as cast yields null for any other manager type, and every later step dereferences
		// this field.
		uiSelectAircraftManager = input as UISelectAircraftManager;
	}

	public override void SetItemData(int itemIndex)
	{
		base.SetItemData(itemIndex);
		if (uiSelectAircraftManager.indexSelectAircraft == itemIndex)
		{
			uiSelectAircraftManager.itemSelected = this;
		}

		// Rows are rebound as the list scrolls, so the check keeps each row in the list once; list
		// order is the order rows were first bound.
		if (!uiSelectAircraftManager.lstItemSlotAircraft.Contains(this))
		{
			uiSelectAircraftManager.lstItemSlotAircraft.Add(this);
		}

		aircraftInfo = uiSelectAircraftManager.listAircraftInfoCache[itemIndex];

		aircraftKindCache = aircraftInfo.id;

		// The enum's integer value is used directly as the index into
		// ResourceChapter.iconAircraftKinds.
		indexRealAircraft = (int) aircraftKindCache;

		SetupSlotSelected(aircraftKindCache);

		imgIconSlot.sprite = ResourceChapter.Instance.iconAircraftKinds[indexRealAircraft];
		imgIconSlot.SetNativeSize();
		// Doubles the sprite's native size after SetNativeSize has reset it.
		imgIconSlot.rectTransform.sizeDelta *= 2;
		SetupStateAircraft();
		sliderStar.value = aircraftInfo.GetRank();
		btnOpenDetailAircraft.onClick.RemoveAllListeners();
		btnOpenDetailAircraft.onClick.AddListener((() =>
		{
			uiSelectAircraftManager.OnClickSelectAircraft(itemIndex);
			uiSelectAircraftManager.itemSelected = this;
		}));
		// When the tutorial key is 1 and row 1 is bound, the key moves to 2, so this redirect
		// happens only once.
		if (PlayerPrefs.GetInt("1945_TUTORIAL_3", 0) == 1)
		{
			if (itemIndex == 1)
			{
				PlayerPrefs.SetInt("1945_TUTORIAL_3", 2);  
				TutorialSystem.Instance.ForceChangeTargetDynamic(btnOpenDetailAircraft);
			}
		}
	}

	public void SetupStateAircraft()
	{
		// Locking greys the icon (toneLevel 1) with no buy marker; Unlocked shows the buy marker;
		// Bought shows neither. Other states leave the previous look.
		switch (aircraftInfo.state)
		{
			case EquipmentState.Locking:
				imgEffectIconSlot.toneLevel = 1;
				objIconCanBuy.SetActive(false);
				break;
			case EquipmentState.Unlocked:
				imgEffectIconSlot.toneLevel = 0;
				objIconCanBuy.SetActive(true);
				break;
			case EquipmentState.Bought:
				imgEffectIconSlot.toneLevel = 0;
				objIconCanBuy.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Scans the first GetNumberOfUnlockedSlot slots and shows the 1-based number of the first
	/// unlocked one using the cached kind, for example "2" for slot index 1. With a count of 0 the
	/// marker keeps its earlier state.
	/// </summary>
	public void SetupSlotSelected(AircraftKind aircraftKind)
	{
		int _count = SlotHandler.Instance.GetNumberOfUnlockedSlot();
		for (int i = 0; i < _count; i++)
		{
			SlotInfo slot = SlotHandler.Instance.GetSlot(i);
			if (slot.isUnlocked)
			{
				if (slot.CheckUsingAircraftKind(aircraftKindCache))
				{
					objNumberSlot.SetActive(true);
					txtNumberSlot.SetText("{0}", (i + 1));
					break;
				}
				else
				{
					objNumberSlot.SetActive(false);
				}
			}
			else
			{
				objNumberSlot.SetActive(false);
			}
		}
	}
}
