/*
 * Runs the wingman selection screen: a looping scroll list of wingman slots plus three detail
 * panels that the snap scroller pages between. The first Open loads the sorted wingman list, sizes
 * the inherited loop view and sets up the snap; later Opens reload the list and refill the panel
 * at scrollSnap.CurrentIndex. The chosen index drives both that panel and the single visible
 * cursor in lstItemSlotWingman. Clicks and snap resets coordinate through the clickItem and
 * isSetupSnapDone flags, and the module counters follow a static WingmanHandler event held for the
 * object's lifetime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class UISelectWingmanManager : ScrollLoopManager
{
    #region Field Animator_Upgrade
    [HideInInspector]
    public ItemWingmanWrap[] itemCraftWrap;
    [HideInInspector]
    public ItemSlotWingman itemSelected;
    [HideInInspector]
    public List<ItemSlotWingman> lstItemSlotWingman;
    [HideInInspector]
    public List<WingmanInfo> listWingmanInfoCache = new List<WingmanInfo>();

    /// <summary>
    /// Index of the last list item accepted by OnClickSelectWingman; -1 means none, so the next
    /// click on any index is accepted.
    /// </summary>
    int lastClickedIndex = -1;

    [Header("Upgrade Wingman Manager")]
    public int indexSelectWingman;

    public UISlotUpgrade uiSlotUpgrade;

    public ScrollSnapExtension.ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewWingman;

    public Animator animatiorGlith;

    [Header("UI Scroll")]
    public RectTransform rootItemWrapTransform;
    /// <summary>
    /// Element 0 must hold the template panel set in the inspector; CloneItemWrap replaces the
    /// whole array with three clones of it, dropping any other entries.
    /// </summary>
    public ItemWingmanWrap[] uiListViewDetailWingmans;

    [Header("UI Info Global")]
    public TMPro.TextMeshProUGUI txtNameWingman;
    public TMPro.TextMeshProUGUI txtValueInfo1;
    public TMPro.TextMeshProUGUI txtValueInfo2;
    public TMPro.TextMeshProUGUI txtValueInfo3;
    public Button btnHelpInfo;
    public TMPro.TextMeshProUGUI txtPreviewAttack;
    public Button btnPreviewAttack;


    [Header("Bar Ranking")]
    public Slider sliderBarStar;
    public Slider sliderBarLevel;


    [Header("UI Button Upgrade")]
    public TMPro.TextMeshProUGUI txtValueUpgrade;
    public Button btnUpgrade;
    public Button btnTryItNow;

    [Header("UI New Upgrade Skill")]
    public Button[] imgNewUpgradeSkills;
    public RectTransform[] iconLockSkills;

    [Header("UI Button Ready Use Wingman")]
    public Button btnUseWingman;


    [Header("UI Lock Upgrade")]
    public Button btnRankUnlockWingman;
    public Image imgRankUnlockWingman;

    [Header("UI Lock Event")]
    public Button btnOpenLockEvent;

    [Header("Buy Wingman")]
    public RectTransform groupBuyWingman;
    public TMPro.TextMeshProUGUI txtValueBuyGem;
    public TMPro.TextMeshProUGUI txtValueBuyGold;
    public Button btnBuyPlaneByGem;
    public Button btnBuyPlaneByGold;



    [Header("Craft")]
    public RectTransform groupCraftWingman;
    public TMPro.TextMeshProUGUI txtValueModuleCraft;
    public Button btnCraftPlane;


    [Header("UI Button Module")]
    public TMPro.TextMeshProUGUI txtCountModule;
    public TMPro.TextMeshProUGUI txtCountGoldenModule;
    #endregion


    [HideInInspector]
    public SlotInfo slotInfo;

    void Awake()
    {
        itemCraftWrap = new ItemWingmanWrap[3];
        RemoveCacheItemSlotSuperScroll();
        CloneItemWrap();

        // The event is static, so the handler must be removed in OnDestroy or it would keep
        // calling this destroyed component.
        WingmanHandler.OnModuleChanged += OnModuleWingmanChanged;
    }

    void OnDestroy()
    {
        WingmanHandler.OnModuleChanged -= OnModuleWingmanChanged;
    }


    #region Animator_Upgrade
    /// <summary>
    /// Guards the one-time setup, so the listeners added in InitUIWingmanUpgrade are never stacked
    /// by repeated Opens.
    /// </summary>
    bool isInitUIWingmanUpgrade = false;
    /// <summary>
    /// Turns true at the end of the first ResetDetailWingman call; until then Open skips its
    /// refresh block and ResetDetailWingman leaves the cursor alone.
    /// </summary>
    bool isSetupSnapDone = false;
    private void InitUIWingmanUpgrade()
    {
        listWingmanInfoCache = WingmanHandler.Instance.GetListAfterSort();

        totalItemCount = listWingmanInfoCache.Count;
        SetupScrollLoopView();

        indexSelectWingman = -1;

        btnHelpInfo.onClick.AddListener(() =>
        {
            PopupBounce.Instance.SetContentPopupBounce("Info Detail Here !!!");
        });

        btnRankUnlockWingman.onClick.AddListener(() =>
        {
            ZUIManager.Instance.OpenPopup("UI-Ranking");
        });
        RefreshUIItemWrap();

        scrollSnap.SetupSnap();
    }

    /// <summary>
    /// Shows the count passed with the event; the wingman kind argument is ignored and the golden
    /// count is read fresh from GameUnitWrapper.
    /// </summary>
    private void OnModuleWingmanChanged(WingmanKind wingmanKind, int moduleCount)
    {
        txtCountModule.SetText("{0}", moduleCount);
        txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenWingman);
    }

    private void Update()
    {
        scrollSnap.UpdateLerp();
    }
    /// <summary>
    /// Resolves indexSelectWingman in priority order: the wingman kind being tried, then the one
    /// held in the current slot, then 0. Kinds are cast to int and mapped to positions in the
    /// sorted list, so the index follows the sort order, not the enum value.
    /// </summary>
    private void GetIndexOfWingmanHoldingInSlot()
    {
        slotInfo = SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot);
        if (PersistentSingleton<GameStatistic>.Instance.equipmentKind == TryEquipment.TryWingman)
        {

            indexSelectWingman =
                WingmanHandler.Instance.GetIndexOfOnListAfterSort(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
        }
        else if (slotInfo.wingmanHolding.HasValue)
        {
            indexSelectWingman =
                WingmanHandler.Instance.GetIndexOfOnListAfterSort((int)slotInfo.wingmanHolding);
        }
        else
        {
            indexSelectWingman = 0;
        }
    }

    /// <summary>
    /// Builds three panels from the template, parents them under rootItemWrapTransform and resets
    /// local scale to one, since SetParent keeps world transform by default; the template is then
    /// hidden so only clones show.
    /// </summary>
    private void CloneItemWrap()
    {
        ItemWingmanWrap itemWingmanWrapSample = uiListViewDetailWingmans[0];
        uiListViewDetailWingmans = new ItemWingmanWrap[3];
        for (int i = 0; i < 3; i++)
        {
            ItemWingmanWrap cloneItemWrap = Instantiate(itemWingmanWrapSample);
            cloneItemWrap.gameObject.name = "Item Wrap " + i;
            cloneItemWrap.transform.SetParent(rootItemWrapTransform);
            cloneItemWrap.transform.localScale = Vector3.one;

            uiListViewDetailWingmans[i] = cloneItemWrap;
        }
        itemWingmanWrapSample.gameObject.SetActive(false);
    }

    /// <summary>
    /// The first call runs the one-time setup; later calls move the list ScrollRect to its (1, 1)
    /// normalized position instead.
    /// </summary>
    public void Open()
    {
        if (!isInitUIWingmanUpgrade)
        {
            isInitUIWingmanUpgrade = true;
            InitUIWingmanUpgrade();
        }
        else
        {
            scrollRectListViewWingman.normalizedPosition = Vector2.one;
        }
        // Only after the snap's first reset: clears click state and caches, reloads the sorted
        // list, redraws the shown items, refills the current panel and schedules a delayed index
        // reset on every panel.
        if (isSetupSnapDone)
        {
            clickItem = false;
            // Also puts lastClickedIndex back to -1, so the last clicked item can be
            // clicked again after reopening.
            RemoveCacheItemSlotSuperScroll();

            listWingmanInfoCache = WingmanHandler.Instance.GetListAfterSort();

            mLoopListView.RefreshAllShownItem();
            RefreshUIItemWrap();
            for (int i = 0; i < 3; i++)
            {
                uiListViewDetailWingmans[i].ActiveDelayResetIndexWrap();
            }
        }
    }

    private void RemoveCacheItemSlotSuperScroll()
    {
        lastClickedIndex = -1;
        lstItemSlotWingman = new List<ItemSlotWingman>();
        listWingmanInfoCache = new List<WingmanInfo>();
    }

    /// <summary>
    /// Order matters: the index is resolved first, then written into the panel at the snap's
    /// current index before SetupUIGlobal and SetupUISelf read it, then the cursor is moved to
    /// match.
    /// </summary>
    private void RefreshUIItemWrap()
    {
        GetIndexOfWingmanHoldingInSlot();

        uiListViewDetailWingmans[scrollSnap.CurrentIndex].tempIndexWingman = indexSelectWingman;
        uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUISelf();

        ActiveCursorItemSlot(indexSelectWingman);
    }


    /// <summary>
    /// Resets all three panels. The cursor returns to indexSelectWingman, and the last clicked
    /// index is forgotten, only for resets not caused by a click and only after the first setup;
    /// clickItem is cleared here, so it shields just this one call.
    /// </summary>
    public void ResetDetailWingman()
    {
        foreach (ItemWingmanWrap wrapItem in uiListViewDetailWingmans)
        {
            wrapItem.ResetIndexWrap();
        }

        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectWingman);
            lastClickedIndex = -1;
        }
        clickItem = false;

        isSetupSnapDone = true;
    }

    bool clickItem = false;
    /// <summary>
    /// Ignores clicks while one is being handled or on the index clicked last, until a reset not
    /// caused by a click. Example: after clicking 4, clicking 4 again does nothing, while clicking
    /// 2 shows 2 in the current panel, moves the cursor to 2, and the nested ResetDetailWingman
    /// sees clickItem set and keeps the cursor on 2. indexSelectWingman is not changed by a click.
    /// </summary>
    public void OnClickSelectWingman(int index)
    {
        if (!clickItem && lastClickedIndex != index)
        {
            lastClickedIndex = index;
            clickItem = true;
            uiListViewDetailWingmans[scrollSnap.CurrentIndex].tempIndexWingman = index;
            uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUISelf();

            ActiveCursorItemSlot(index);

            ResetDetailWingman();
        }
    }

    /// <summary>
    /// Shows the cursor only on the slot whose position equals index and hides the rest; an index
    /// outside the list, such as -1, hides every cursor, and an empty list changes nothing but the
    /// animator.
    /// </summary>
    private void ActiveCursorItemSlot(int index)
    {
        int count = lstItemSlotWingman.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if (i == index)
                {
                    lstItemSlotWingman[i].cursorSelect.gameObject.SetActive(true);
                }
                else
                {
                    lstItemSlotWingman[i].cursorSelect.gameObject.SetActive(false);
                }
            }
        }
        // Rebind resets the glitch animator to its default state on every cursor move.
        animatiorGlith.Rebind();
    }

    /// <summary>
    /// Shows the one action control for the plane's state: rank unlock for Lock, craft group for
    /// Craft, event button for Event, buy group for Sell, use button for Bought; Selected hides all
    /// five.
    /// </summary>
    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        switch (statePlaneUpgrade)
        {
            case StatePlaneUpgrade.Lock:
                btnRankUnlockWingman.gameObject.SetActive(true);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);

                break;
            case StatePlaneUpgrade.Craft:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(true);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);

                break;
            case StatePlaneUpgrade.Event:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);

                break;
            case StatePlaneUpgrade.Sell:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(true);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);

                break;
            case StatePlaneUpgrade.Bought:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);

                break;
            case StatePlaneUpgrade.Selected:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);

                break;
        }
    }

    /// <summary>
    /// Maps a wingman kind to a preview attack group: 0 for four kinds, 1 for thirteen, -1 for
    /// every kind not listed.
    /// </summary>
    public int CheckPreviewAttackKind(WingmanKind wingmanKind)
    {
        switch (wingmanKind)
        {
            case WingmanKind.P47Thunderbolt:
            case WingmanKind.XF5FSkyrocket:
            case WingmanKind.XF85Goblin:
            case WingmanKind.XFY1Pogo:
                return 0;

            case WingmanKind.F4UCorsair:
            case WingmanKind.FockeWulfFw190:
            case WingmanKind.AlbatrosDIII:
            case WingmanKind.XP56BlackBullet:
            case WingmanKind.XF5U1Pancake:
            case WingmanKind.YakovlevYak9:
            case WingmanKind.SupermarineSpitfire:
            case WingmanKind.LockheedXFVI:
            case WingmanKind.McDonnellDouglasF4:
            case WingmanKind.MesserschmittMe262:
            case WingmanKind.VoughtF7UCutlass:
            case WingmanKind.McDonnellDouglasF15Eagle:
            case WingmanKind.RyanST:
                return 1;

            default:
                return -1;
        }
    }
    #endregion
}
