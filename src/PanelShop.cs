/*
 * Drives a four-tab shop panel: offers, supply containers, modules, and gems and gold, all filled
 * from ShopHandler and related singletons. Opening a tab through ForceOpenTabShop does four
 * things: it shows only that tab's object, clears the tab's stored red-dot flag, and kills and
 * restarts one tagged MEC coroutine. That coroutine waits three frames, fills only that tab, then
 * rebuilds the red-dot watcher. Each fill method rewrites texts and removes button listeners
 * before adding new ones, so repeated fills do not stack handlers. While the panel is enabled,
 * ShopHandler events and language changes re-run parts of this, and failed purchases all go
 * through one shared not-enough popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;
using MEC;
using UniRx;
using I2.Loc;

public class PanelShop : MonoBehaviour
{
    /// <summary>
    /// Each value's name is a PlayerPrefs key, where 1 means the tab has a pending red dot; the int
    /// values 0 to 3 are also the tab indices given to ForceOpenTabShop and the indices into
    /// redDotNotifyTabShops.
    /// </summary>
    public enum RedDotNotifyTab
    {
        RedDotOffer,
        RedDotContainer,
        RedDotModule,
        RedDotGemGold
    }
    /// <summary>
    /// One red-dot object per RedDotNotifyTab value, indexed by its int value; the watcher in
    /// GetRedDotNotify reads indices 0 to 3.
    /// </summary>
    [Header("Red Dot Notify")]
    public GameObject[] redDotNotifyTabShops;

    [Header("UI Manager")]
    public Button btnClosePanelShop;
    public GroupNavTabSelect navTabSelect;
    /// <summary>
    /// Button i opens tab i through ForceOpenTabShop; the not-enough popup invokes button 3 to jump
    /// to the gem and gold tab.
    /// </summary>
    public Button[] btnOpenTabShop;
    /// <summary>
    /// After ForceOpenTabShop exactly one entry is active, the one at the opened index;
    /// CheckAdsContainersState tests whether entry 1 is active.
    /// </summary>
    public GameObject[] shopTabs;

    [Header("Popup Not Enough")]
    public Popup popupNotEnough;
    public TextMeshProUGUI txtTitlePopupNotEnough;
    public TextMeshProUGUI txtDescriptionPopupNotEnough;
    public Button btnOpenShopNot;

    /// <summary>
    /// Tag for the fill coroutine, so each tab switch can kill a fill still waiting its frames
    /// before starting a new one.
    /// </summary>
    private const string Flag_Timing_GetInfoShop = "FlagTimingGetInfoShop";

    //Offer
    [Header("Offer")]
    public UIOffer[] uiOffers;
    /// <summary>
    /// Widgets of one offer slot; the offer methods show or hide the whole slot through the parent
    /// object of btnPriceOffer.
    /// </summary>
    [Serializable]
    public class UIOffer
    {
        public string nameOffer;
        public Button btnPriceOffer;
        public Button btnOpenPopup;
        public TextMeshProUGUI txtPriceOriginal;
        public TextMeshProUGUI txtPriceSale;
    }
    /// <summary>
    /// Last tab handed to the fill coroutine; ListingLocalize reopens it. It starts at 0, the offer
    /// tab.
    /// </summary>
    private int cacheIndexTabUIShop;
    /// <summary>
    /// Only the Count is used: one entry per red-dot flag found set when GetRedDotNotify ran, minus
    /// one for each flag cleared since. The watcher redraws the dots whenever the count changes.
    /// </summary>
    private List<bool> conditionApplyRedDotNotify = new List<bool>();
    /// <summary>
    /// Holds the current count watcher so GetRedDotNotify can dispose it before subscribing a new
    /// one.
    /// </summary>
    private UniRx.CompositeDisposable IDisposableRedDot = new UniRx.CompositeDisposable();
    /// <summary>
    /// One action per uiOffers slot. The btnOpenPopup listeners read this array at click time.
    /// Replacing an entry, as SetSoldOffer does, therefore changes what the button opens without
    /// rebinding it.
    /// </summary>
    public Action[] cacheFunctionShowPopupOffer;
    private const string emptyString = "";
    private const string soldString = "SOLD";
    /// <summary>
    /// Number of RedDotNotifyTab values, scanned by index from 0 to 3.
    /// </summary>
    private const int maxTypeRedDotNotifyTab = 4;

    //Supply
    [Header("Container - Supply - Ads")]
    public GameObject btnWatchClaimContainerInPopup;
    public Popup popupContainerAds;
    public ContainerSupplyAds[] containerSupplyAds;

    [Header("Container - Supply")]
    public TextMeshProUGUI[] txtPriceContainerSupplys;
    public Button[] btnOpenPopupContainerSupplys;
    public TextMeshProUGUI[] txtPricePopupContainerSupplys;
    public Popup[] popupContainerSupplys;
    /// <summary>
    /// Count of paid container combos that GetInfoContainerSupply fills; the combo list and the
    /// three container arrays must each hold at least this many entries.
    /// </summary>
    private const int maxContainerSupply = 3;
    /// <summary>
    /// One ad-reward container. CheckAdsContainersState enables its clock only when it is the
    /// container ShopHandler reports as current.
    /// </summary>
    [Serializable]
    public class ContainerSupplyAds
    {
        public Button btnOpenContainerSupplyAds;
        public SkeletonGraphic iconContainer;
        public TextMeshProUGUI txtTimerContainerSupplyAds;
        public ClockCountToNextHours clockContainer;
    }

    //Module
    [Header("Module")]
    public ClockCountToNextDay clockTimerModule;
    /// <summary>
    /// Slot i takes the i-th entry of the matching ShopHandler dictionary in enumeration order, so
    /// each array must be at least as long as that dictionary.
    /// </summary>
    public ItemShopModule[] itemShopAircraftModules;
    public ItemShopModule[] itemShopWingmanModules;
    public ItemShopModule[] itemShopDeiviceModules;

    [Header("Money")]
    public ParticleBoxMoney[] boxShopGems;
    public ParticleBoxMoney[] boxShopGolds;
    /// <summary>
    /// Awake clones particle under boxShop; the template itself stays where it is.
    /// </summary>
    [Serializable]
    public class ParticleBoxMoney
    {
        public RectTransform boxShop;
        public RectTransform particle;
    }
    public GameObject[] iconSaleGems;
    public TextMeshProUGUI[] txtValueShopGemNormals;
    public TextMeshProUGUI[] txtPriceShopGemNormals;
    public Button[] btnBuyGems;
    public TextMeshProUGUI[] txtValueShopGoldNormals;
    public TextMeshProUGUI[] txtPriceShopGoldNormals;
    public Button[] btnBuyGold;

    /// <summary>
    /// Clears the stored flag of the tab being opened and shrinks the red-dot count so the watcher
    /// redraws. The container tab is skipped here; OnBuyComboCompleted clears its flag. Count
    /// entries carry no tab identity, so the first one is removed. Example: offer and module flags
    /// are set, so the count is 2. Opening the module tab sets its pref to 0 and the count to 1,
    /// and the watcher then hides the module dot.
    /// </summary>
    private void OnClickDeactiveTabRedDotNotify(RedDotNotifyTab tab)
    {
        if (tab == RedDotNotifyTab.RedDotContainer)
        {
            return;
        }
        if (PlayerPrefs.GetInt(tab.ToString(), 0) == 1)
        {
            PlayerPrefs.SetInt(tab.ToString(), 0);
            if (conditionApplyRedDotNotify.Count > 0)
            {
                conditionApplyRedDotNotify.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Only stores the flag; the dot shows the next time GetRedDotNotify runs, which is after the
    /// next tab fill.
    /// </summary>
    public static void ActiveRedDotNotifyTabShop(RedDotNotifyTab tab)
    {
        PlayerPrefs.SetInt(tab.ToString(), 1);
    }

    /// <summary>
    /// Sizes the offer action cache to uiOffers, wires the close and tab buttons, and clones each
    /// gem and gold particle into its box.
    /// </summary>
    private void Awake()
    {
        cacheFunctionShowPopupOffer = new Action[uiOffers.Length];
        btnClosePanelShop.onClick.AddListener( () => { Back(); });
        for (int i = 0; i < btnOpenTabShop.Length; i++)
        {
            // A fresh copy per iteration is captured, so each tab button keeps its own index
            // instead of sharing the loop variable.
            int iCopy = i;
            btnOpenTabShop[iCopy].onClick.RemoveAllListeners();
            btnOpenTabShop[iCopy].onClick.AddListener(() => { ForceOpenTabShop(iCopy); });
        }
        for (int i = boxShopGems.Length, j = 0; j < i; j++)
        {
            // SetParent keeps the clone's world transform, so scale and anchored position are then
            // set to match the template's local values.
            RectTransform particle = Instantiate(boxShopGems[j].particle);
            particle.SetParent(boxShopGems[j].boxShop);
            particle.localScale = Vector3.one;
            particle.anchoredPosition3D = boxShopGems[j].particle.anchoredPosition3D;
        }
        for (int i = boxShopGolds.Length, j = 0; j < i; j++)
        {
            RectTransform particle = Instantiate(boxShopGolds[j].particle);
            particle.SetParent(boxShopGolds[j].boxShop);
            particle.localScale = Vector3.one;
            particle.anchoredPosition3D = boxShopGolds[j].particle.anchoredPosition3D;
        }
    }

    /// <summary>
    /// Subscribes to ShopHandler and localization events for as long as the panel is enabled;
    /// OnDisable removes the same handlers. The direct ListingLocalize call refills the last viewed
    /// tab each time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        Singleton<ShopHandler>.Instance.OnBuyComboCompleted += OnBuyComboCompleted;
        Singleton<ShopHandler>.Instance.OnResetShopAds += OnResetShopAds;
        Singleton<ShopHandler>.Instance.OnResetShopModule += OnResetShopModule;
        Singleton<ShopHandler>.Instance.OnBuyShopGemSaleOff += OnBuyShopGemSaleOff;

        //Language
        LocalizationManager.OnLocalizeEvent += ListingLocalize;
        ListingLocalize();
    }

    private void OnDisable()
    {
        Singleton<ShopHandler>.Instance.OnBuyComboCompleted -= OnBuyComboCompleted;
        Singleton<ShopHandler>.Instance.OnResetShopAds -= OnResetShopAds;
        Singleton<ShopHandler>.Instance.OnResetShopModule -= OnResetShopModule;
        Singleton<ShopHandler>.Instance.OnBuyShopGemSaleOff -= OnBuyShopGemSaleOff;
        LocalizationManager.OnLocalizeEvent -= ListingLocalize;
    }

    /// <summary>
    /// Reopens the cached tab so its texts are rebuilt in the current language. This also clears
    /// that tab's red-dot flag.
    /// </summary>
    private void ListingLocalize()
    {
        ForceOpenTabShop(cacheIndexTabUIShop);
    }

    /// <summary>
    /// A bought gem sale changes which gem row shows a sale price, so the whole gem and gold tab is
    /// rebuilt.
    /// </summary>
    private void OnBuyShopGemSaleOff()
    {
        GetInfoShopMoney();
    }

    /// <summary>
    /// Rebuilds the count from the stored flags and subscribes a single watcher.
    /// ObserveEveryValueChanged checks the count every frame and emits the first value and each
    /// later change. On each emission, every tab dot follows its own pref, and the first
    /// NavigationTabMenu red dot shows while the count is above zero. Example: offer and container
    /// flags set give a count of 2, so dots 0 and 1 and the menu dot are on.
    /// </summary>
    private void GetRedDotNotify()
    {
        conditionApplyRedDotNotify.Clear();
        // Clearing the composite disposes the previous watcher, so only one subscription lives
        // across tab switches.
        IDisposableRedDot.Clear();
        for (int i = 0; i < maxTypeRedDotNotifyTab; i++)
        {
            if (PlayerPrefs.GetInt(((RedDotNotifyTab)i).ToString()) == 1)
            {
                conditionApplyRedDotNotify.Add(true);
            }
        }
        ObserveExtensions.ObserveEveryValueChanged<PanelShop, int>(this, x => x.conditionApplyRedDotNotify.Count).Subscribe(redDotCount => {
            for (int i = 0; i < maxTypeRedDotNotifyTab; i++)
            {
                if (PlayerPrefs.GetInt(((RedDotNotifyTab)i).ToString()) == 0)
                {
                    redDotNotifyTabShops[i].SetActive(false);
                    continue;
                }
                redDotNotifyTabShops[i].SetActive(true);
            }
            if (redDotCount > 0)
            {
                Singleton<NavigationTabMenu>.Instance.redDots[0].SetActive(true);
            }
            else
            {
                Singleton<NavigationTabMenu>.Instance.redDots[0].SetActive(false);
            }
        }).AddTo(IDisposableRedDot);
    }

    /// <summary>
    /// Caches the tab, waits three frames, fills that tab only, then rebuilds the red dots.
    /// ForceOpenTabShop kills the tagged coroutine first, so rapid switching fills only the last
    /// tab. An index outside 0 to 3 fills nothing but still refreshes the dots.
    /// </summary>
    private IEnumerator<float> _IEGetInfoShop(int indexTab)
    {
        cacheIndexTabUIShop = indexTab;
        yield return 0f;
        yield return 0f;
        yield return 0f;
        switch (cacheIndexTabUIShop)
        {
            //Offer
            case 0:
                GetInfoOffer();
                break;
            //Supply
            case 1:
                GetInfoContainerSupply();
                break;
            //Module
            case 2:
                GetPriceModule();
                break;
            //Money
            case 3:
                GetInfoShopMoney();
                break;
        }
        GetRedDotNotify();
        Debug.Log("UI-Shop Tab: " + cacheIndexTabUIShop);
    }

    /// <summary>
    /// Entry point for the tab buttons, localization changes and the not-enough popup. Tab objects
    /// are switched before the coroutine starts; CheckAdsContainersState returns early unless tab 1
    /// is active in the hierarchy.
    /// </summary>
    public void ForceOpenTabShop(int indexTab)
    {
        navTabSelect.OpenNavTab(indexTab);
        OnClickDeactiveTabRedDotNotify((RedDotNotifyTab)indexTab);
        for (int i = shopTabs.Length, j = 0; j < i; j++)
        {
            shopTabs[j].SetActive(j == indexTab);
        }
        Timing.KillCoroutines(Flag_Timing_GetInfoShop);
        Timing.RunCoroutine(_IEGetInfoShop(indexTab), Flag_Timing_GetInfoShop);
    }

    /// <summary>
    /// Get info offer
    /// </summary>
    private void GetInfoOffer()
    {
        // Slots 0 to 6 are the starter, Christmas event, premium, supply, Holi event, airman and
        // five-star packs, so uiOffers needs seven entries. Each method resets its own slot's
        // cached action.
        GetInfoOfferStarterPack();
        GetInfoOfferChristmasEvent();
        GetInfoOfferPremiumPack();
        GetInfoOfferInfoSupplyPack();
        GetInfoOfferHoliFestivalEvent();
        GetInfoOfferAirmanSupplyPack();
        GetInfoOfferFiveStarPack();
    }
    /// <summary>
    /// Shows slot 0 unless the starter offer's state is Bought. The popup action captures the
    /// prices read at fill time. On purchase, the popup's callback calls SetSoldOffer and hides the
    /// slot.
    /// </summary>
    public void GetInfoOfferStarterPack()
    {
        int indexOfferStarterPack = 0;
        // Cleared first so a slot left hidden carries no action from an earlier fill.
        cacheFunctionShowPopupOffer[indexOfferStarterPack] = null;
        UIOffer uiStarterPack = uiOffers[indexOfferStarterPack];
        OfferPackage offerPackage = Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.StarterPack);
        if (!offerPackage.state.Equals(OfferPackageState.Bought))
        {
            uiStarterPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiStarterPack.btnPriceOffer.interactable = true;
            string txtOriginal = offerPackage.GetPrice();
            string txtSale = offerPackage.GetSalePrice();
            uiStarterPack.txtPriceOriginal.SetText(txtOriginal);
            uiStarterPack.txtPriceSale.SetText(txtSale);
            //Remove and add listener for btn
            uiStarterPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferStarterPack] = new Action( () =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupStarterPack(txtOriginal, txtSale, false, () =>
                {
                    SetSoldOffer(indexOfferStarterPack);
                    uiStarterPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
                });
            });
            // The listener looks up the array entry when clicked rather than capturing the action,
            // so SetSoldOffer can replace it later.
            uiStarterPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferStarterPack].Invoke();
            });
        }
        else
        {
            uiStarterPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 1 shows whenever the event manager returns an offer. No prices are written, and
    /// SetSoldOffer has no case for this slot.
    /// </summary>
    public void GetInfoOfferChristmasEvent()
    {
        int indexOfferChristmasEvent = 1;
        cacheFunctionShowPopupOffer[indexOfferChristmasEvent] = null;
        UIOffer uiHolidayPack = uiOffers[indexOfferChristmasEvent];
        if (Singleton<XmasEventManager>.Instance.GetOffer() != null)
        {
            uiHolidayPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiHolidayPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferChristmasEvent] = new Action(() =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupOfferEventMerryChristmas();
            });
            uiHolidayPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferChristmasEvent].Invoke();
            });
        }
        else
        {
            uiHolidayPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 2 shows while the named subscription is inactive. Unlike the starter pack, the popup
    /// action reads both prices again from SubscriptionOfferWrapper each time it runs.
    /// </summary>
    public void GetInfoOfferPremiumPack()
    {
        int indexOfferPremiumPack = 2;
        cacheFunctionShowPopupOffer[indexOfferPremiumPack] = null;
        UIOffer uiPremiumPack = uiOffers[indexOfferPremiumPack];
        if (!SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
        {
            uiPremiumPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiPremiumPack.btnPriceOffer.interactable = true;
            uiPremiumPack.txtPriceOriginal.SetText(SubscriptionOfferWrapper.GetPrice(OfferKind.PremiumStatus));
            uiPremiumPack.txtPriceSale.SetText(SubscriptionOfferWrapper.GetSalePrice(OfferKind.PremiumStatus));
            //Remove and add listener for btn
            uiPremiumPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferPremiumPack] = new Action( () =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupOfferPremium(SubscriptionOfferWrapper.GetPrice(OfferKind.PremiumStatus), SubscriptionOfferWrapper.GetSalePrice(OfferKind.PremiumStatus), false, () => 
                {
                    SetSoldOffer(indexOfferPremiumPack);
                    uiPremiumPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
                });
            });
            uiPremiumPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferPremiumPack].Invoke();
            });
        }
        else
        {
            uiPremiumPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 3 looks up its sheet row by the name of the OfferKind whose int value is the supply
    /// offer's currentIndexOfGem. The row's two product IDs give the localized original and sale
    /// prices.
    /// </summary>
    public void GetInfoOfferInfoSupplyPack()
    {
        int indexOfferSupplyPack = 3;
        cacheFunctionShowPopupOffer[indexOfferSupplyPack] = null;
        UIOffer uiSupplyPack = uiOffers[indexOfferSupplyPack];
        if (SupplyOfferMechanim.IsShowSupplyPack())
        {
            uiSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            ShopOfferInitInfoSheet shopOffer = ShopOfferInitInfoSheet.Get(((OfferKind)SupplyOfferMechanim.GetSupplyOffer().currentIndexOfGem).ToString());
            uiSupplyPack.btnPriceOffer.interactable = true;
            string txtOriginal = Singleton<IAPController>.Instance.GetLocalizePrice(shopOffer.productID);
            string txtSale = Singleton<IAPController>.Instance.GetLocalizePrice(shopOffer.productIDSale);
            uiSupplyPack.txtPriceOriginal.SetText(txtOriginal);
            uiSupplyPack.txtPriceSale.SetText(txtSale);
            //Remove and add listener for btn
            uiSupplyPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferSupplyPack] = new Action( () =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupOfferSupplyPack(txtOriginal, txtSale, false, () => 
                {
                    SetSoldOffer(indexOfferSupplyPack);
                    uiSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
                });
            });
            uiSupplyPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferSupplyPack].Invoke();
            });
        }
        else
        {
            uiSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 4 follows the same pattern as slot 1, using the combat event manager's offer.
    /// </summary>
    public void GetInfoOfferHoliFestivalEvent()
    {
        int indexOfferHoliFestivalPack = 4;
        cacheFunctionShowPopupOffer[indexOfferHoliFestivalPack] = null;
        UIOffer uiHoliFestivalPack = uiOffers[indexOfferHoliFestivalPack];
        if (Singleton<CombatEventManager>.Instance.GetOffer() != null)
        {
            uiHoliFestivalPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiHoliFestivalPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferHoliFestivalPack] = new Action(() =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupOfferEventHoliFestival();
            });
            uiHoliFestivalPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferHoliFestivalPack].Invoke();
            });
        }
        else
        {
            uiHoliFestivalPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 5 prices are gem amounts for the rank currently on sale, drawn with sprite 3, the
    /// sprite this class also appends to gem texts.
    /// </summary>
    public void GetInfoOfferAirmanSupplyPack()
    {
        int indexOfferAirmanSupplyPack = 5;
        cacheFunctionShowPopupOffer[indexOfferAirmanSupplyPack] = null;
        UIOffer uiAirmanSupplyPack = uiOffers[indexOfferAirmanSupplyPack];
        if (Singleton<ShopHandler>.Instance.IsSellingRankOffer())
        {
            uiAirmanSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiAirmanSupplyPack.btnPriceOffer.interactable = true;
            int currentRankSellInShop = Singleton<ShopHandler>.Instance.ShopRankOffer.currentRankSellInShop;
            string txtOriginal = UserRankOfferWrapper.GetGemOriginal(currentRankSellInShop) + " <sprite=3>";
            string txtSale = UserRankOfferWrapper.GetGemSaleOff(currentRankSellInShop) + " <sprite=3>";
            uiAirmanSupplyPack.txtPriceOriginal.SetText(txtOriginal);
            uiAirmanSupplyPack.txtPriceSale.SetText(txtSale);
            //Remove and add listener for btn
            uiAirmanSupplyPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferAirmanSupplyPack] = new Action( () =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupAirmanSupplyPack(txtOriginal, txtSale, false, () => 
                {
                    SetSoldOffer(indexOfferAirmanSupplyPack);
                    uiAirmanSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
                });
            });
            uiAirmanSupplyPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferAirmanSupplyPack].Invoke();
            });
        }
        else
        {
            uiAirmanSupplyPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slot 6 is gated by ShopHandler.IsShowSupplyPack and priced from the current five-star offer
    /// kind.
    /// </summary>
    public void GetInfoOfferFiveStarPack()
    {
        int indexOfferFiveStarPack = 6;
        cacheFunctionShowPopupOffer[indexOfferFiveStarPack] = null;
        UIOffer uiFiveStarPack = uiOffers[indexOfferFiveStarPack];
        if (Singleton<ShopHandler>.Instance.IsShowSupplyPack())
        {
            OfferKind currentKind = Singleton<ShopHandler>.Instance.FiveStarOffer.kind;
            switch (currentKind)
            {
                case OfferKind.FiveStarOffer_1:
                case OfferKind.FiveStarOffer_2:
                case OfferKind.FiveStarOffer_3:
                case OfferKind.FiveStarOffer_4:
                    // For the four listed kinds, only child 1 of the slot root's children 1 to 5
                    // stays active; any other kind leaves those children as they were.
                    for (int i = 0; i < 5; i++)
                    {
                        uiFiveStarPack.btnPriceOffer.transform.parent.GetChild(i + 1).gameObject.SetActive(i == 0);
                    }
                    break;
            }
            uiFiveStarPack.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiFiveStarPack.btnPriceOffer.interactable = true;
            string txtOriginal = EquipmentOfferMechanim.GetPriceOriginal(currentKind);
            string txtSale = EquipmentOfferMechanim.GetPriceSale(currentKind);
            uiFiveStarPack.txtPriceOriginal.SetText(txtOriginal);
            uiFiveStarPack.txtPriceSale.SetText(txtSale);
            //Remove and add listener for btn
            uiFiveStarPack.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferFiveStarPack] = new Action( () =>
            {
                Singleton<UIOfferManager>.Instance.ShowPopupFiveStarPack(txtOriginal, txtSale, false, () =>
                {
                    SetSoldOffer(indexOfferFiveStarPack);
                    uiFiveStarPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
                });
            });
            uiFiveStarPack.btnOpenPopup.onClick.AddListener(() => {
                cacheFunctionShowPopupOffer[indexOfferFiveStarPack].Invoke();
            });
        }
        else
        {
            uiFiveStarPack.btnPriceOffer.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Marks a slot sold: the price button is disabled, the original price cleared and the sale
    /// text set to the sold string. The cached action is replaced with one that opens the same
    /// popup in sold mode, with the true flag and no callback. Slots 1 and 4 have no case, so their
    /// sold action does nothing.
    /// </summary>
    private void SetSoldOffer(int indexUIOffer)
    {
        UIOffer uiOffer = uiOffers[indexUIOffer];
        uiOffer.btnPriceOffer.interactable = false;
        uiOffer.txtPriceOriginal.SetText(string.Empty);
        uiOffer.txtPriceSale.SetText(soldString);
        cacheFunctionShowPopupOffer[indexUIOffer] = new Action(() =>
        {
            switch (indexUIOffer)
            {
                case 0:
                    Singleton<UIOfferManager>.Instance.ShowPopupStarterPack(string.Empty, soldString, true, null);
                    break;
                case 2:
                    Singleton<UIOfferManager>.Instance.ShowPopupOfferPremium(string.Empty, soldString, true, null);
                    break;
                case 3:
                    Singleton<UIOfferManager>.Instance.ShowPopupOfferSupplyPack(string.Empty, soldString, true, null);
                    break;
                case 5:
                    Singleton<UIOfferManager>.Instance.ShowPopupAirmanSupplyPack(string.Empty, soldString, true, null);
                    break;
                case 6:
                    Singleton<UIOfferManager>.Instance.ShowPopupFiveStarPack(string.Empty, soldString, true, null);
                    break;
            }
        });
        uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
        uiOffer.btnOpenPopup.onClick.AddListener(() => {
            cacheFunctionShowPopupOffer[indexUIOffer].Invoke();
        });
    }

    /// <summary>
    /// Get info container supply
    /// </summary>
    private void GetInfoContainerSupply()
    {
        // A stored 1 for this tutorial key is moved to 2, so the tutorial is pointed at the first
        // paid container button once.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_4", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_4", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnOpenPopupContainerSupplys[0]);
        }

        // Every ad container's clock reports to the same handler, and that handler reads the
        // current container index itself instead of knowing which clock fired.
        for (int i = 0; i < containerSupplyAds.Length; i++)
        {
            int iCopy = i;
            containerSupplyAds[iCopy].clockContainer.OnCompleteCountDownTime = OnCompleteCountDownTime;
            containerSupplyAds[iCopy].btnOpenContainerSupplyAds.onClick.RemoveAllListeners();
            containerSupplyAds[iCopy].btnOpenContainerSupplyAds.onClick.AddListener( () =>
            {
                ZUIManager.Instance.OpenPopup(popupContainerAds);
                // The popup's watch button shows only when the clicked container is the current
                // one and its clock has finished.
                if (iCopy == Singleton<ShopHandler>.Instance.GetCurrentShopAdsIndex() && containerSupplyAds[iCopy].clockContainer.IsCompleteCountDownTime())
                {
                    btnWatchClaimContainerInPopup.SetActive(true);
                }
                else
                {
                    btnWatchClaimContainerInPopup.SetActive(false);
                }
            });
        }
        // Draws the ad containers; this does nothing unless tab 1 is active.
        CheckAdsContainersState();

        for (int i = 0; i < maxContainerSupply; i++)
        {
            int iCopy = i;
            // Combos 0 to 2 are the paid containers. Each one's gem price goes to both the tab
            // label and its popup label.
            ItemComboInShop currentItemCombo = Singleton<ShopHandler>.Instance.GetListComboInShop()[iCopy];
            btnOpenPopupContainerSupplys[iCopy].onClick.RemoveAllListeners();
            btnOpenPopupContainerSupplys[iCopy].onClick.AddListener( () =>
            {
                ZUIManager.Instance.OpenPopup(popupContainerSupplys[iCopy]);
            });
            txtPriceContainerSupplys[iCopy].SetText("{0} <sprite=3>", currentItemCombo.GemToBuy);
            txtPricePopupContainerSupplys[iCopy].SetText("{0} <sprite=3>", currentItemCombo.GemToBuy);
        }
    }

    /// <summary>
    /// Redraws the ad containers after ShopHandler resets them; skipped while tab 1 is inactive.
    /// </summary>
    private void OnResetShopAds()
    {
        CheckAdsContainersState();
    }

    /// <summary>
    /// Splits the containers around the current index. Those below it show the done text and the
    /// open animation. The current one gets the closed animation and is the only one with an
    /// enabled clock. Those above show the waiting text. Example: index 1 of three gives done,
    /// counting, waiting. An index at or past the array length marks every container done, with no
    /// clock running.
    /// </summary>
    private void CheckAdsContainersState()
    {
        if (!shopTabs[1].activeInHierarchy)
        {
            return;
        }
        int currentIndexContainer = Singleton<ShopHandler>.Instance.GetCurrentShopAdsIndex();
        for (int i = 0; i < containerSupplyAds.Length; i++)
        {
            // Every clock is disabled first, so at most the current one counts.
            containerSupplyAds[i].clockContainer.enabled = false;
            if (i < currentIndexContainer)
            {
                containerSupplyAds[i].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_done);
                containerSupplyAds[i].iconContainer.AnimationState.SetAnimation(0, "open_idle", false);
                continue;
            }
            if (i == currentIndexContainer)
            {
                containerSupplyAds[i].iconContainer.AnimationState.SetAnimation(0, "close_idle", false);
                containerSupplyAds[i].clockContainer.enabled = true;
                continue;
            }
            containerSupplyAds[i].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_waiting);
            containerSupplyAds[i].iconContainer.AnimationState.SetAnimation(0, "close_idle", false);
        }
    }

    /// <summary>
    /// Only combo 3, the ad container, is handled. The clock of the container ShopHandler now
    /// reports is reset, the containers are redrawn, and the container red-dot flag is cleared here
    /// because opening the tab skips it.
    /// </summary>
    private void OnBuyComboCompleted(int comboIndex)
    {
        //Container reward ads
        if (comboIndex == 3)
        {
            Debug.Log("Open Complete Ads Container");
            int indexContainer = Singleton<ShopHandler>.Instance.GetCurrentShopAdsIndex();
            // The guard keeps the reset inside the first three containers.
            if (indexContainer < 3)
            {
                containerSupplyAds[indexContainer].clockContainer.ResetTime();
            }
            CheckAdsContainersState();

            //RedDot
            if (PlayerPrefs.GetInt(RedDotNotifyTab.RedDotContainer.ToString(), 0) == 1)
            {
                PlayerPrefs.SetInt(RedDotNotifyTab.RedDotContainer.ToString(), 0);
                if (conditionApplyRedDotNotify.Count > 0)
                {
                    conditionApplyRedDotNotify.RemoveAt(0);
                }
            }
        }
    }

    /// <summary>
    /// Runs when a container clock finishes. It marks the container at ShopHandler's current index
    /// as ready and loops its shake animation.
    /// </summary>
    private void OnCompleteCountDownTime()
    {
        int indexContainer = Singleton<ShopHandler>.Instance.GetCurrentShopAdsIndex();
        containerSupplyAds[indexContainer].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_ready);
        containerSupplyAds[indexContainer].iconContainer.AnimationState.SetAnimation(0, "shake_idle1", true);
    }

    /// <summary>
    /// Get info module
    /// </summary>
    private void OnResetShopModule()
    {
        // Refills module prices and restarts the module clock when ShopHandler raises its module
        // reset event.
        GetPriceModule();
        clockTimerModule.ResetTime();
    }

    private void GetPriceModule()
    {
        // The time placeholder in the localized reset text becomes three zero-padded two-digit
        // fields for the clock to fill.
        clockTimerModule.textTimeFormat = ScriptLocalization.key_reset_time.Replace("%{time}", "{0:00}:{1:00}:{2:00}");
        //Module Aircraft
        int index = 0;
        // All three module sections follow one pattern. Slot i takes the i-th dictionary entry,
        // and its icon is looked up by the kind's int value and drawn at twice native size. The
        // icon button opens the mini info popup for that kind. The buy button is either disabled
        // as sold or tries a gold purchase.
        Dictionary<AircraftKind, ItemModule> aircraftDict = Singleton<ShopHandler>.Instance.listItemModuleAircraftInShop;
        foreach (KeyValuePair<AircraftKind, ItemModule> item in aircraftDict)
        {
            ItemShopModule ui = itemShopAircraftModules[index];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            // Doubling comes after SetNativeSize, so each refill starts from the sprite's own size
            // and the scaling does not compound.
            ui.imgIconItem.rectTransform.sizeDelta *= 2;
            Button btnIconAircraft = ui.imgIconItem.GetComponent<Button>();
            btnIconAircraft.onClick.RemoveAllListeners();
            btnIconAircraft.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                Singleton<UIPopupInfoMini>.Instance.aircraftKind = item.Key;
                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XAircraftModule, 0);
            });
            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();

            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    // On success only this slot is marked sold in place, without a full refill.
                    if (Singleton<ShopHandler>.Instance.BuyModuleAircraft(item.Key))
                    {
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        // A gold shortfall uses one back step, which closes the not-enough popup,
                        // then switches to the gem and gold tab.
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }
            index += 1;
        }
        //Module Wingman
        index = 0;
        // Same pattern as the aircraft section, using wingman kinds and icons.
        Dictionary<WingmanKind, ItemModule> wingmanDict = Singleton<ShopHandler>.Instance.listItemModuleWingmanInShop;
        foreach (KeyValuePair<WingmanKind, ItemModule> item in wingmanDict)
        {
            ItemShopModule ui = itemShopWingmanModules[index];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            ui.imgIconItem.rectTransform.sizeDelta *= 2;
            Button btnIconWingman = ui.imgIconItem.GetComponent<Button>();
            btnIconWingman.onClick.RemoveAllListeners();
            btnIconWingman.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                Singleton<UIPopupInfoMini>.Instance.wingmanKind = item.Key;
                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XWingmanModule, 0);
            });
            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();

            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    if (Singleton<ShopHandler>.Instance.BuyModuleWingman(item.Key))
                    {
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }
            index += 1;
        }
        //Module Device
        index = 0;
        // Same pattern again for device kinds; the device slot array must be at least as long as
        // this dictionary.
        Dictionary<DeviceKind, ItemModule> deviceDict = Singleton<ShopHandler>.Instance.listItemModuleDeviceInShop;
        foreach (KeyValuePair<DeviceKind, ItemModule> item in deviceDict)
        {
            ItemShopModule ui = itemShopDeiviceModules[index];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            ui.imgIconItem.rectTransform.sizeDelta *= 2;
            Button btnIconDevice = ui.imgIconItem.GetComponent<Button>();
            btnIconDevice.onClick.RemoveAllListeners();
            btnIconDevice.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                Singleton<UIPopupInfoMini>.Instance.deviceKind = item.Key;
                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XDeviceModule, 0);
            });
            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();

            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    if (Singleton<ShopHandler>.Instance.BuyModuleDevice(item.Key))
                    {
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }
            index += 1;
        }
    }

    /// <summary>
    /// Get info money
    /// </summary>
    private void GetInfoShopMoney()
    {
        // The gem row count comes from the price text array, so the value texts, buttons, sale
        // icons and gem list need at least as many entries.
        int countMax = txtPriceShopGemNormals.Length;
        ShopGemSaleOffImp gemSale = ShopGemSaleOffMechanim.GetCurrentGemSaleOff();
        int indexGemOff = gemSale.currentIndexOfGem;
        for (int i = 0; i < countMax; i++)
        {
            int iCopy = i;
            ItemGemInShop item = ShopWrapper.GetListItemGemInShop()[iCopy];
            txtValueShopGemNormals[iCopy].SetText("{0}", item.Gem);
            // Example: sale index 2, not bought today, gives row 2 the sale package price, the
            // sale icon and a BuyGemSale handler. Once boughtOnCurrentDate is true, the next
            // refill gives row 2 the normal price.
            if (!gemSale.boughtOnCurrentDate && indexGemOff == iCopy)
            {
                txtPriceShopGemNormals[iCopy].SetText(Singleton<IAPController>.Instance.GetLocalizePrice(ShopGemSheet.Get(iCopy).packageNameSaleOff));
                btnBuyGems[iCopy].onClick.RemoveAllListeners();
                btnBuyGems[iCopy].onClick.AddListener(() =>
                {
                    // The purchase gets the button's world position and a callback that spawns gem
                    // pickups at a position it supplies.
                    Singleton<ShopHandler>.Instance.BuyGemSale(iCopy, btnBuyGems[iCopy].transform.position, x => { Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, x); });
                });
                iconSaleGems[iCopy].SetActive(true);
                continue;
            }
            txtPriceShopGemNormals[iCopy].SetText(Singleton<IAPController>.Instance.GetLocalizePrice(ShopGemSheet.Get(iCopy).packageName));
            btnBuyGems[iCopy].onClick.RemoveAllListeners();
            btnBuyGems[iCopy].onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyGem(iCopy, btnBuyGems[iCopy].transform.position, x => { Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, x); });
            });
            iconSaleGems[iCopy].SetActive(false);
        }

        // Gold rows exchange gems for gold; the row count comes from the gold price texts.
        for (int i = txtPriceShopGoldNormals.Length, j = 0; j < i; j++)
        {
            int iCopy = j;
            ItemExchangeGemToGold item = ShopWrapper.GetListItemExchangeGemToGold()[iCopy];
            txtValueShopGoldNormals[iCopy].SetText("{0}", item.Gold);
            txtPriceShopGoldNormals[iCopy].SetText("{0} <sprite=3>", item.Gem);
            btnBuyGold[iCopy].onClick.RemoveAllListeners();
            btnBuyGold[iCopy].onClick.AddListener(() =>
            {
                // On failure, the gem not-enough popup opens with a negative back count, so its
                // button only closes the popup and stays on this tab.
                if (Singleton<ShopHandler>.Instance.BuyGold(iCopy))
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold, btnBuyGold[iCopy].transform.position);
                }
                else
                {
                    OpenPopupNotEnough(GameUnit.Gem, -1);
                }
            });
        }
    }

    /// <summary>
    /// Function out of class
    /// </summary>
    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// The ads container popup's claim button: plays the video for the current container, then closes the popup.
    /// </summary>
    public void ClaimContainerSupplyAds()
    {
        Singleton<ShopHandler>.Instance.ClaimAdsContainer();
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// A supply container popup's buy button: buys the container and closes the popup, or else opens the
    /// not-enough popup, whose button goes back past it to the gem tab.
    /// </summary>
    public void BuyContainerSupply(int index)
    {
        // index picks a combo in ShopHandler's list; 0 to 2 match the container popups filled in
        // GetInfoContainerSupply.
        if (Singleton<ShopHandler>.Instance.BuyCombo(index))
        {
            ZUIManager.Instance.Back();
        }
        else
        {
            OpenPopupNotEnough(GameUnit.Gem, 2);
        }
    }

    public void BlockUIMenuManager(bool isActive)
    {
        Singleton<UIMenuManager>.Instance.BlockScrollMenu(isActive);
    }

    /// <summary>
    /// Opens the shared popup, writes gold or gem texts and rebinds its button. A positive
    /// numberBack pops that many screens, then opens the gem and gold tab through tab button 3.
    /// Zero or a negative value pops once only. Example: module buys pass 1, closing just the
    /// popup, and container buys pass 2, also closing the container popup under it. Other units
    /// keep the previous texts.
    /// </summary>
    public void OpenPopupNotEnough(GameUnit gameUnit, int numberBack)
    {
        ZUIManager.Instance.OpenPopup(popupNotEnough);
        if (gameUnit == GameUnit.Money)
        {
            txtTitlePopupNotEnough.SetText(ScriptLocalization.key_not_enough_gold);
            txtDescriptionPopupNotEnough.SetText(ScriptLocalization.key_not_enough_gold + " <sprite=2>");
        }
        else if (gameUnit == GameUnit.Gem)
        {
            txtTitlePopupNotEnough.SetText(ScriptLocalization.key_not_enough_gem);
            txtDescriptionPopupNotEnough.SetText(ScriptLocalization.key_not_enough_gem + " <sprite=3>");
        }

        btnOpenShopNot.onClick.RemoveAllListeners();
        btnOpenShopNot.onClick.AddListener(() =>
        {
            if (numberBack > 0)
            {
                for (int i = 0; i < numberBack; i++)
                {
                    ZUIManager.Instance.Back();
                }
                btnOpenTabShop[3].onClick.Invoke();
            }
            else
            {
                ZUIManager.Instance.Back();
            }
        });
    }

    /// <summary>
    /// Runs only while the upgrade screen is active. It refreshes the first detail view of the
    /// aircraft, wingman and device lists, each only when its list holds more than one entry. Then
    /// it calls UIPromote's cached slider refresh if one is set, even when the UISlotUpgrade
    /// component is missing.
    /// </summary>
    public void UpdateInfoUpgrade()
    {
        if (Singleton<UIMenuManager>.Instance.uiUpgrade.gameObject.activeInHierarchy)
        {
            UISlotUpgrade uiSlotUpgrade = Singleton<UIMenuManager>.Instance.uiUpgrade.GetComponent<UISlotUpgrade>();
            if (uiSlotUpgrade != null)
            {
                if (uiSlotUpgrade.uiSelectAircraftManager.uiListViewDetailAircrafts.Length > 1)
                {
                    uiSlotUpgrade.uiSelectAircraftManager.uiListViewDetailAircrafts[0].SetupUIGlobal();
                }
                if (uiSlotUpgrade.uiSelectWingmanManager.uiListViewDetailWingmans.Length > 1)
                {
                    uiSlotUpgrade.uiSelectWingmanManager.uiListViewDetailWingmans[0].SetupUIGlobal();
                }
                if (uiSlotUpgrade.uiSelectDeviceManager.uiListViewDetailDevices.Length > 1)
                {
                    uiSlotUpgrade.uiSelectDeviceManager.uiListViewDetailDevices[0].SetupUIGlobal();
                }
            }
            if (UIPromote.cacheRefreshSliderModule != null)
            {
                UIPromote.cacheRefreshSliderModule();
            }
        }
    }
}
