/*
 * Drives the aircraft selection screen. It pairs a looped list of ItemSlotAircraft rows, backed by
 * listAircraftInfoCache, with a three-page snap carousel of ItemAircraftWrap detail views. Awake
 * clones three detail pages from the first assigned one and subscribes to module changes. Open
 * initialises everything on its first call; on later calls, once setup is done, it refetches the
 * sorted aircraft list, rebinds rows and refreshes the pages. RefreshUIItemWrap picks the aircraft
 * to show from try mode, the current slot, or index 0. Row clicks go through
 * OnClickSelectAircraft, guarded by clickItem and lastClickedIndex, and each call ends in
 * ResetDetailAircraft, which also marks setup as done.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using ScrollSnapExtension;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISelectAircraftManager : ScrollLoopManager
{
    [HideInInspector] public ItemAircraftWrap[] itemCraftWrap;

    /// <summary>
    /// Set by a row when it binds at indexSelectAircraft or is clicked.
    /// </summary>
    [HideInInspector] public ItemSlotAircraft itemSelected;

    /// <summary>
    /// Filled by rows as they bind and emptied by RemoveCacheItemSlotSuperScroll;
    /// ActiveCursorItemSlot treats positions in it as item indexes.
    /// </summary>
    [HideInInspector] public List<ItemSlotAircraft> lstItemSlotAircraft;
    /// <summary>
    /// Snapshot of AircraftHandler's sorted list; rows read it by their item index.
    /// </summary>
    [HideInInspector] public List<AircraftInfo> listAircraftInfoCache;

    /// <summary>
    /// Position in the sorted aircraft list; set to -1 during initialisation until
    /// RefreshUIItemWrap assigns the real value.
    /// </summary>
    [Header("Upgrade Aircraft Manager")] public int indexSelectAircraft;

    public UISlotUpgrade uiSlotUpgrade;
    public ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewAircraft;
    public Animator animatiorGlith;

    [Header("UI Scroll")] public RectTransform rootItemWrapTransform;

    public ItemAircraftWrap[] uiListViewDetailAircrafts;

    [Header("UI Info Global")] public TextMeshProUGUI txtNameAircraft;

    public TextMeshProUGUI txtValueInfo1;
    public TextMeshProUGUI txtValueInfo2;
    public TextMeshProUGUI txtValueInfo3;
    public TextMeshProUGUI txtValueInfo4;

    public Button btnHelpInfoAircraft;

    public TextMeshProUGUI txtPreviewAttack;

    public Button btnPreviewAttack;

    [Header("Bar Ranking")] public Slider sliderBarStar;

    public Slider sliderBarLevel;

    [Header("UI Button Upgrade")] public TextMeshProUGUI txtValueUpgrade;

    public Button btnUpgrade;

    public Button btnTryItNow;

    [Header("UI New Upgrade Skill")] public Button[] imgNewUpgradeSkills;

    public RectTransform[] iconLockSkills;

    [Header("UI Button Ready Use Aircraft")]
    public Button btnUseAircraft;

    [Header("UI Lock Upgrade")] public Button btnRankUnlockAircaft;
    public Image imgRankUnlockAircaft;

    [Header("UI Lock Event")] public Button btnOpenLockEvent;

    [Header("Buy Aircraft")] public RectTransform groupBuyAircraft;

    public TextMeshProUGUI txtValueBuyGem;

    public TextMeshProUGUI txtValueBuyGold;

    public Button btnBuyPlaneByGem;

    public Button btnBuyPlaneByGold;

    [Header("Craft")] public RectTransform groupCraftAircraft;

    public TextMeshProUGUI txtValueModuleCraft;

    public Button btnCraftPlane;

    [Header("UI Button Module")] public TextMeshProUGUI txtCountModule;

    public TextMeshProUGUI txtCountGoldenModule;
    [HideInInspector] public SlotInfo slotInfo;
    /// <summary>
    /// -1 means no click is remembered, so any index is accepted.
    /// </summary>
    private int lastClickedIndex = -1;
    /// <summary>
    /// Stays false until the first ResetDetailAircraft call; until then Open skips its refresh
    /// block.
    /// </summary>
    private bool isSetupSnapDone;
    /// <summary>
    /// True only while a click-driven reset runs, so that reset leaves the cursor on the clicked
    /// row.
    /// </summary>
    private bool clickItem;
    private bool isInitUIAircraftUpgrade;

    private void Awake()
    {
        itemCraftWrap = new ItemAircraftWrap[3];
        // Runs before rows can bind, so the lists they add to and read from exist.
        RemoveCacheItemSlotSuperScroll();
        CloneItemWrap();
        // Paired with the removal in OnDestroy, so the static event does not call into a destroyed
        // manager.
        AircraftHandler.OnModuleAircraftChanged += OnModuleAircraftChanged;
    }

    private void OnDestroy()
    {
        AircraftHandler.OnModuleAircraftChanged -= OnModuleAircraftChanged;
    }

    private void InitUIAircraftUpgrade()
    {
        listAircraftInfoCache = AircraftHandler.Instance.GetListAfterSort();
        // The item count must be set before SetupScrollLoopView so the loop view builds the right
        // number of rows.
        totalItemCount = listAircraftInfoCache.Count;
        SetupScrollLoopView();

        // While this is -1 no row binding matches it, so no row claims itemSelected before
        // RefreshUIItemWrap picks the real index.
        indexSelectAircraft = -1;
        // These listeners are added only here, and this method runs once, guarded by
        // isInitUIAircraftUpgrade.
        btnHelpInfoAircraft.onClick.AddListener((() =>
        {
            PopupBounce.Instance.SetContentPopupBounce("Info Detail Here !!!");
        }));
        btnRankUnlockAircaft.onClick.AddListener((() => { ZUIManager.Instance.OpenPopup("UI-Ranking"); }));
        RefreshUIItemWrap();
        // Snap setup runs after the current detail page has been filled.
        scrollSnap.SetupSnap();
    }

    #region Module

    private  void OnModuleAircraftChanged(AircraftKind aircraftKind, int moduleCount)
    {
        txtCountModule.SetText("{0}", moduleCount);
        txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenAircraft);
    }

    #endregion

    private void Update()
    {
        // The snap carousel's movement is advanced once per frame from here.
        scrollSnap.UpdateLerp();
    }

    private void GetIndexOfAircraftHoldingInSlot()
    {
        slotInfo =
            SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot);
// Priority: the aircraft being tried, then the aircraft held by the current slot, else the first
// in the sorted list.
if (GameStatistic.Instance.equipmentKind == TryEquipment.TryAircraft)
	    {
		    indexSelectAircraft = 
			    AircraftHandler.Instance
				    .GetIndexOfAircraftOnListAfterSort(GameStatistic.Instance.kindOfModuleToTry);

	    }
        else if (slotInfo.aircraftHolding.HasValue)
        {
            indexSelectAircraft = AircraftHandler.Instance
                .GetIndexOfAircraftOnListAfterSort((int) slotInfo.aircraftHolding.Value);
        }
        else
        {
            indexSelectAircraft = 0;
        }
    }

    private void CloneItemWrap()
    {
        // The first assigned element serves as a template: the array is replaced by three clones
        // and the template is hidden, so at least one element must be assigned.
        var prefabDetailAircraft = uiListViewDetailAircrafts[0];
        uiListViewDetailAircrafts = new ItemAircraftWrap[3];
        for (int i = 0; i < 3; i++)
        {
            var cloneDetailAircraft = Instantiate(prefabDetailAircraft);
            cloneDetailAircraft.gameObject.name = "Item Wrap " + i;
            cloneDetailAircraft.transform.SetParent(rootItemWrapTransform);
            // SetParent keeps world scale by default, so local scale is reset to one under the new
            // parent.
            cloneDetailAircraft.transform.localScale = Vector3.one;
            uiListViewDetailAircrafts[i] = cloneDetailAircraft;
        }

        prefabDetailAircraft.gameObject.SetActive(false);
    }

    public void Open()
    {
        if (!isInitUIAircraftUpgrade)
        {
            isInitUIAircraftUpgrade = true;
            InitUIAircraftUpgrade();
        }
        else
        {
            // Moves the list to normalized (1, 1), the top for a vertical list and the right edge
            // for a horizontal one.
            scrollRectListViewAircraft.normalizedPosition = Vector2.one;
        }

        if (isSetupSnapDone)
        {
            clickItem = false;
            // Order matters: caches are cleared, the list is refetched and shown rows rebind and
            // re-register before RefreshUIItemWrap moves the cursor over them.
            RemoveCacheItemSlotSuperScroll();
            listAircraftInfoCache = AircraftHandler.Instance.GetListAfterSort();
            mLoopListView.RefreshAllShownItem();
            RefreshUIItemWrap();
            for (int i = 0; i < 3; i++)
            {
                // Each of the three pages then gets its delayed reset.
                uiListViewDetailAircrafts[i].ActiveDelayResetIndexWrap();
            }
        }
    }

    private void RemoveCacheItemSlotSuperScroll()
    {
        lastClickedIndex = -1;
        lstItemSlotAircraft = new List<ItemSlotAircraft>();
        listAircraftInfoCache = new List<AircraftInfo>();
    }

    private void RefreshUIItemWrap()
    {
        GetIndexOfAircraftHoldingInSlot();
        // Only the page at the snap's current index receives the chosen aircraft here.
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].tempIndexAircraft = indexSelectAircraft;
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUISelf();
        ActiveCursorItemSlot(indexSelectAircraft);
    }

    public void ResetDetailAircraft()
    {
        foreach (var item in uiListViewDetailAircrafts)
        {
            item.ResetIndexWrap();
        }

        // On resets not caused by a click, after setup is done, the cursor returns to
        // indexSelectAircraft and the remembered click is dropped.
        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectAircraft);
            lastClickedIndex = -1;
        }

        clickItem = false;
        // The first call, from any source, marks snap setup as done.
        isSetupSnapDone = true;
    }

    public void OnClickSelectAircraft(int index)
    {
        // A repeat click on the same index is ignored until a reset not caused by a click
        // forgets it. clickItem is cleared again by the ResetDetailAircraft call in this same
        // block.
        if (!clickItem && lastClickedIndex != index)
        {
            lastClickedIndex = index;
            clickItem = true;
            uiListViewDetailAircrafts[scrollSnap.CurrentIndex].tempIndexAircraft =
                index;
            uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUISelf();
            ActiveCursorItemSlot(index);
            ResetDetailAircraft();
        }
    }

    private void ActiveCursorItemSlot(int index)
    {
        // Compares positions in lstItemSlotAircraft with the given index; an index of -1 or beyond
        // the list hides every cursor.
        int count = lstItemSlotAircraft.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if (i == index)
                {
                    lstItemSlotAircraft[i].cursorSelect.gameObject.SetActive(true);
                }
                else
                {
                    lstItemSlotAircraft[i].cursorSelect.gameObject.SetActive(false);
                }
            }
        }

        // The glitch animator is rebound on every cursor change, including when the list is empty.
        animatiorGlith.Rebind();
    }

    /// <summary>
    /// Each state shows at most one of the five purchase controls, and Selected hides all of them;
    /// states not listed leave them unchanged.
    /// </summary>
    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        switch (statePlaneUpgrade)
        {
            case StatePlaneUpgrade.Lock:
                btnRankUnlockAircaft.gameObject.SetActive(true);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Craft:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(true);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Event:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);
                break;
            case StatePlaneUpgrade.Sell:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(true);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Bought:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Selected:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Returns 0 or 1 for the listed kinds and -1 for every other kind.
    /// </summary>
    public int CheckPreviewAttackKind(AircraftKind aircraftKind)
    {
        switch (aircraftKind)
        {
            case AircraftKind.GrummanF3F:
            case AircraftKind.ArsenalDelanne10:
            case AircraftKind.CurtissP36Hawk:
            case AircraftKind.Su34Fullback:
            case AircraftKind.KF88WhiteTiger:
                return 0;

            case AircraftKind.BoeingP26Peashooter:
            case AircraftKind.GrummanF4FWildcat:
            case AircraftKind.AradoAr195:
            case AircraftKind.GrummanF6FHellcat:
            case AircraftKind.GrummanF9FCougar:
            case AircraftKind.B17EFlyingFortress:
            case AircraftKind.MartinB10:
            case AircraftKind.MartinB57Canberra:
            case AircraftKind.LockheedP38Lightning:
            case AircraftKind.BristolBeaufighter:
            case AircraftKind.NakajimaKi43:
            case AircraftKind.DouglasB18Bolo:
            case AircraftKind.B25Mitchell:
            case AircraftKind.P51Mustang:
            case AircraftKind.P61BlackWidow:
            case AircraftKind.XP55Ascender:
            case AircraftKind.F86F25Sabre:
            case AircraftKind.P82TwinMustang:
            case AircraftKind.deHavillandVampire:
            case AircraftKind.BeechcraftModel17Staggerwing:
                return 1;

            default:
                return -1;
        }
    }
}
