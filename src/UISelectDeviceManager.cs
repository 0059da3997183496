/*
 * Drives the device selection screen: a looping scroll list of device slots sorted by
 * DeviceHandler, plus three cloned detail wraps that the snap scroller pages between. Open builds
 * the list on its first call, and on later calls it reloads the sorted device list, refreshes the
 * shown slots and resets the wraps. The device held by the current slot, or the one being tried,
 * becomes indexSelectDevice. That index decides what the current wrap shows and where the
 * selection cursor sits, while clicks move the cursor without changing it. CheckStatePlane then
 * shows the one action control that fits the device's state.
 */
using DG.Tweening;
using MoreMountains.Tools;
using ScrollSnapExtension;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISelectDeviceManager : ScrollLoopManager
{
    [HideInInspector]
    public ItemDeviceWrap[] itemCraftWrap;
    [HideInInspector]
    public ItemSlotDevice itemSelected;
    [HideInInspector]
    public List<ItemSlotDevice> lstItemSlotDevice;
    [HideInInspector]
    public List<DeviceInfo> listDeviceInfoCache;
	/// <summary>
	/// Index of the last slot clicked, where -1 means none. OnClickSelectDevice ignores a repeat
	/// click on this index until RemoveCacheItemSlotSuperScroll sets it back to -1.
	/// </summary>
	int lastClickedIndex = -1;

    [Header("Upgrade Device Manager")]
    public int indexSelectDevice;
    public UISlotUpgrade uiSlotUpgrade;
    public ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewDevice;
    public Animator animatiorGlith;

    [Header("UI Scroll")]
    public RectTransform rootItemWrapTransform;
    public ItemDeviceWrap[] uiListViewDetailDevices;

    [Header("UI Info Global")]
    public TextMeshProUGUI txtNameDevice;
    public TextMeshProUGUI[] txtValueInfos;
    public Button btnHelpInfo;

    [Header("Bar Ranking")]
    public Slider sliderBarStar;
    public Slider sliderBarLevel;

    [Header("UI Button Upgrade")]
    public TextMeshProUGUI txtValueUpgrade;
    public Button btnUpgrade;
    public Button btnTryItNow;

    [Header("UI New Upgrade Skill")]
    public Button[] imgNewUpgradeSkills;
    public RectTransform[] iconLockSkills;

    [Header("UI Button Ready Use Device")]
    public Button btnUseDevice;

    [Header("UI Lock Upgrade")]
    public Button btnRankUnlockDevice;
    public Image imgRankUnlockDevice;

    [Header("UI Lock Event")]
    public Button btnOpenLockEvent;

    [Header("Buy Device")]
    public RectTransform groupBuyDevice;
    public TextMeshProUGUI txtValueBuyGem;
    public TextMeshProUGUI txtValueBuyGold;
    public Button btnBuyPlaneByGem;
    public Button btnBuyPlaneByGold;

    [Header("Craft")]
    public RectTransform groupCraftDevice;
    public TextMeshProUGUI txtValueModuleCraft;
    public Button btnCraftPlane;

    [Header("UI Button Module")]
    public TextMeshProUGUI txtCountModule;
    public TextMeshProUGUI txtCountGoldenModule;

    [HideInInspector]
    public SlotInfo slotInfo;
    /// <summary>
    /// Turns true the first time ResetDetailDevice runs. Until then Open skips its refresh block
    /// and ResetDetailDevice does not move the cursor.
    /// </summary>
    private bool isSetupSnapDone = false;
    /// <summary>
    /// True only while a click is being handled, so ResetDetailDevice keeps the clicked cursor
    /// instead of moving it back to indexSelectDevice.
    /// </summary>
    bool clickItem = false;
    bool isInitUIDeviceUpgrade = false;
    void Awake()
    {
        itemCraftWrap = new ItemDeviceWrap[3];
        // The caches are emptied and the three wraps cloned here, before Open can run, because
        // RefreshUIItemWrap indexes uiListViewDetailDevices by the snap's current index.
        RemoveCacheItemSlotSuperScroll();
        CloneItemWrap();

        DeviceHandler.OnModuleChanged += OnModuleDeviceChanged;
    }
    private void OnDestroy()
    {
        DeviceHandler.OnModuleChanged -= OnModuleDeviceChanged;
    }
    /// <summary>
    /// Runs once, from the first Open. It sizes the loop view from the sorted device list, wires
    /// the help and rank buttons, fills the current wrap, and sets up the snap last.
    /// </summary>
    private void InitUIDeviceUpgrade()
    {
        listDeviceInfoCache = DeviceHandler.Instance.GetListAfterSort();
        totalItemCount = listDeviceInfoCache.Count;

        SetupScrollLoopView();

        indexSelectDevice = -1;

        btnHelpInfo.onClick.AddListener(() =>
        {
            PopupBounce.Instance.SetContentPopupBounce("Info Detail Here !!!");
        });

        btnRankUnlockDevice.onClick.AddListener(() =>
        {
            ZUIManager.Instance.OpenPopup("UI-Ranking");
        });

        RefreshUIItemWrap();

        scrollSnap.SetupSnap();
    }
    /// <summary>
    /// deviceKind is not used and moduleCount is shown as the module count, while the golden module
    /// count is read again from GameUnitWrapper on every change.
    /// </summary>
    void OnModuleDeviceChanged(DeviceKind deviceKind, int moduleCount)
    {
        txtCountModule.SetText("{0}", moduleCount);
        txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenDevice);
    }
    private void Update()
    {
        // The snap's lerp is advanced here every frame, so it only moves while this component is
        // enabled.
        scrollSnap.UpdateLerp();
    }
    /// <summary>
    /// Also stores the current slot in slotInfo. A device being tried takes precedence over the one
    /// the slot holds, and a slot holding nothing falls back to index 0, the first device in the
    /// sorted list.
    /// </summary>
    private void GetIndexOfDeviceHoldingInSlot()
    {
        slotInfo = SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot);

        if (GameStatistic.Instance.equipmentKind == TryEquipment.TryDevice)
        {
            indexSelectDevice = DeviceHandler.Instance.GetIndexOfOnListAfterSort(
                GameStatistic.Instance.kindOfModuleToTry);
        }
        else
        {
            if (slotInfo.deviceHolding.HasValue)
            {
                indexSelectDevice = DeviceHandler.Instance.GetIndexOfOnListAfterSort(
                    (int)slotInfo.deviceHolding);
                return;
            }
            indexSelectDevice = 0;
        }
    }
    #region INIT UI
	/// <summary>
	/// The first inspector-assigned wrap serves as a template. The array is replaced by three
	/// clones parented under rootItemWrapTransform with unit local scale, and the template is only
	/// hidden, not destroyed.
	/// </summary>
	void CloneItemWrap()
    {
        ItemDeviceWrap itemTemplate = uiListViewDetailDevices[0];
        uiListViewDetailDevices = new ItemDeviceWrap[3];
        for (int i = 0; i < 3; i++)
        {
            ItemDeviceWrap itemDevice = Instantiate(itemTemplate);
            itemDevice.gameObject.name = "Item Wrap " + i;
            itemDevice.transform.SetParent(rootItemWrapTransform);
            itemDevice.transform.localScale = Vector3.one;
            uiListViewDetailDevices[i] = itemDevice;
        }
        itemTemplate.gameObject.SetActive(false);
    }
    #endregion

    #region EVENT
    /// <summary>
    /// Open this panel can be refresh data !
    /// </summary>
    public void Open()
    {
        // The first call builds everything, and later calls only reset the scroll position to
        // normalized (1, 1).
        if (!isInitUIDeviceUpgrade)
        {
            isInitUIDeviceUpgrade = true;
            InitUIDeviceUpgrade();
        }
        else
        {
            scrollRectListViewDevice.normalizedPosition = Vector2.one;
        }
        // Skipped until ResetDetailDevice has run once. The caches are cleared before the sorted
        // list is fetched again, so the slot rows and the click guard start fresh each time the
        // panel opens.
        if (isSetupSnapDone)
        {
            clickItem = false;
            RemoveCacheItemSlotSuperScroll();

            listDeviceInfoCache = DeviceHandler.Instance.GetListAfterSort();
            mLoopListView.RefreshAllShownItem();

            RefreshUIItemWrap();

            for (int i = 0; i < 3; i++)
            {
                uiListViewDetailDevices[i].ActiveDelayResetIndexWrap();
            }
        }
    }
	/// <summary>
	/// Clearing lastClickedIndex lets the same slot be clicked again after the panel
	/// reopens.
	/// </summary>
	void RemoveCacheItemSlotSuperScroll()
    {
        lastClickedIndex = -1;
        lstItemSlotDevice = new List<ItemSlotDevice>();
        listDeviceInfoCache = new List<DeviceInfo>();
    }
    /// <summary>
    /// The slot's device is looked up first and written into the wrap at the snap's current index,
    /// which must be 0 to 2 for the three clones. That wrap is then drawn and the cursor placed.
    /// </summary>
    void RefreshUIItemWrap()
    {
        GetIndexOfDeviceHoldingInSlot();
        uiListViewDetailDevices[scrollSnap.CurrentIndex].tempIndexDevice = indexSelectDevice;
        uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUISelf();
        ActiveCursorItemSlot(indexSelectDevice);
    }
    /// <summary>
    /// Resets every wrap, and when it is not reached through a click, the cursor also returns to
    /// the slot's own device. Example: after clicking slot 4 the cursor stays on 4, because
    /// clickItem is still true here.
    /// </summary>
    public void ResetDetailDevice()
    {
        foreach (ItemDeviceWrap item in uiListViewDetailDevices)
        {
            item.ResetIndexWrap();
        }
        //when switch device not default scene !
        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectDevice);
            lastClickedIndex = -1;
        }

        clickItem = false;
        isSetupSnapDone = true;
    }
    /// <summary>
    /// Shows the clicked device in the current wrap without changing indexSelectDevice, so the
    /// slot's held device is left as it was.
    /// </summary>
    public void OnClickSelectDevice(int index)
    {
        if (!clickItem && lastClickedIndex != index)
        {
            lastClickedIndex = index;
            clickItem = true;
            uiListViewDetailDevices[scrollSnap.CurrentIndex].tempIndexDevice = index;
            uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUISelf();
            ActiveCursorItemSlot(index);
            ResetDetailDevice();
        }
    }

	/// <summary>
	/// The cursor goes to the row at list position index, and an index of -1 or past the end hides
	/// every cursor. Rebind resets the glitch Animator on each call, even when the list is empty.
	/// </summary>
	void ActiveCursorItemSlot(int index)
	{
		int total = lstItemSlotDevice.Count;
		if (total > 0)
		{
			for (int i = 0; i < total; i++)
			{
				if (i == index)
				{
					lstItemSlotDevice[i].cursorSelect.gameObject.SetActive(true);
				}
				else
				{
					lstItemSlotDevice[i].cursorSelect.gameObject.SetActive(false);
				}
			}
		}
        animatiorGlith.Rebind();
    }

    #endregion

    #region LOCK DEVICE
    /// <summary>
    /// Exactly one of the five action controls is shown for Lock, Craft, Event, Sell and Bought.
    /// Selected hides all five, and any other value leaves them as they were.
    /// </summary>
    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        switch (statePlaneUpgrade)
        {
            case StatePlaneUpgrade.Lock:
                btnRankUnlockDevice.gameObject.SetActive(true);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Craft:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(true);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Event:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);
                break;
            case StatePlaneUpgrade.Sell:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(true);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Bought:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Selected:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
        }
    }
    #endregion
}
