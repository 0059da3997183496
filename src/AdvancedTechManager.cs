/*
 * Lets the player pick boosters for the next mission and buy more of them with gems. Two counts
 * are kept per booster: ownedCountAdTech holds the owned amount and decides whether a booster can be
 * toggled, while shownCountAdTech is the displayed amount, lowered by one while that booster is
 * toggled on. A UniRx observer per booster redraws the count text whenever shownCountAdTech changes.
 * The purchase methods deduct gems, add to the booster and reload both counts from BoostHandler.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class AdvancedTechManager : MonoBehaviour
{
    public TMPro.TextMeshProUGUI txtDescriptionAdTech;
    public Button[] btnUseAdvancedTechs;
    public Image[] iconSelectTechs;
    public Image[] iconBuyAdvancedTechs;
    public TMPro.TextMeshProUGUI[] txtCountAdvancedTechs;

    [Header("Popup Advanced Tech")]
    public Popup[] popupAdTechs;
    public TMPro.TextMeshProUGUI[] txtValuePricePack0s;
    public TMPro.TextMeshProUGUI[] txtValuePricePack1s;
    public Button[] buyAdTechPack0s;
    public Button[] buyAdTechPack1s;

    [Header("Popup Enough Gem")]
    public Popup popupEnoughGemAdTech;
    public Button btnOpenShopAdTech;

    /// <summary>
    /// Sized for exactly four boosters, so btnUseAdvancedTechs and the other per-booster arrays
    /// must have no more than four entries.
    /// </summary>
    int[] shownCountAdTech = new int[4];
    int[] ownedCountAdTech = new int[4];
    bool[] flagUseAdvanceTech;
    bool isSetupDone;
    private void Start()
    {
        GetValueDefault();
        RefeshUI();

        btnOpenShopAdTech.onClick.AddListener(() =>
        {
            OpenPopupEnoughGem();
        });

        int count = btnUseAdvancedTechs.Length;
        for (int i = 0; i < count; i++)
        {
            // A copy of i, so each closure captures its own booster index rather than the shared
            // loop variable.
            int id = i;
            // The observer polls the value every frame and fires only when it changes. Counts
            // above 99 read "99+", and zero or less reads 0. AddTo ties the subscription's
            // lifetime to this component.
            this.ObserveEveryValueChanged(x => shownCountAdTech[id])
                    .Subscribe(x =>
                    {
                        if (x > 0)
                        {
                            if (x > 99)
                            {
                                txtCountAdvancedTechs[id].SetText("99+");
                                return;
                            }
                            txtCountAdvancedTechs[id].SetText("{0}", x);
                        }
                        else
                        {
                            txtCountAdvancedTechs[id].SetText("{0}", 0);
                        }
                    }).AddTo(this);

            btnUseAdvancedTechs[id].
                onClick.AddListener(() =>
                {
                    SelectAdvancedTech(id);
                }
                );

            buyAdTechPack0s[id].
                onClick.AddListener(() =>
                {
                    BuyAdTechPackOne(id);
                }
                );

            buyAdTechPack1s[id].
                onClick.AddListener(() =>
                {
                    BuyAdTechPackTwo(id);
                }
                );
        }

        for (int i = 0; i < count; i++)
        {
            int id = i;
            BoostInfo info = BoostHandler.Instance.GetBoost((BoosterKind)id);
            // The localized pack text has its two placeholders swapped for TMP format slots and a
            // sprite tag. Example: with numberOfBoostCanBuy[0] = 5 and gemToBuy[0] = 20, the first
            // slot shows 5 and the second shows 20 followed by the sprite.
            txtValuePricePack0s[id].SetText(ScriptLocalization.adTech_buy_pack
                .Replace("%{number_1}", "{0}").
                Replace("%{number_2}", "{1}  <sprite=3>"), info.numberOfBoostCanBuy[0], info.gemToBuy[0]);
            txtValuePricePack1s[id].SetText(ScriptLocalization.adTech_buy_pack
                .Replace("%{number_1}", "{0}").
                Replace("%{number_2}", "{1}  <sprite=3>"), info.numberOfBoostCanBuy[1], info.gemToBuy[1]);
        }
        // Set last, so a RefreshAdTech call made before Start has finished does nothing.
        isSetupDone = true;
    }
    /// <summary>
    /// Every selection icon is hidden, and the buy icon is shown only when the displayed count is
    /// zero. The zero-duration fades just set alpha.
    /// </summary>
    void RefeshUI()
    {
        for (int i = 0; i < btnUseAdvancedTechs.Length; i++)
        {
            iconSelectTechs[i].DOFade(0f, 0f);
            //ad tech default = 0
            if (shownCountAdTech[i] > 0)
            {
                iconBuyAdvancedTechs[i].DOFade(0f, 0f);
            }
            else
            {
                iconBuyAdvancedTechs[i].DOFade(1f, 0f);
            }
        }
    }
    /// <summary>
    /// Both counts are reloaded from BoostHandler and all selection flags are cleared, so calling
    /// this discards any toggles made in the panel.
    /// </summary>
    void GetValueDefault()
    {
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            BoostInfo info = BoostHandler.Instance.GetBoost((BoosterKind)id);
            shownCountAdTech[id] = info.numberOfBoost;
            ownedCountAdTech[id] = info.numberOfBoost;
        }
        flagUseAdvanceTech = new bool[4] { false, false, false, false };
    }
    public void RefreshAdTech()
    {
        if (isSetupDone)
        {
            txtDescriptionAdTech.SetText(string.Empty);
            GetValueDefault();
            RefeshUI();
        }
    }
    /// <summary>
    /// With none owned, the buy popup opens instead. Otherwise the booster toggles: with 3 owned,
    /// the first click selects it and shows 2, and a second click shows 3 again. ChooseBoost is
    /// called both times. The description text is set in every case, even when the popup opened.
    /// </summary>
    void SelectAdvancedTech(int index)
    {
        if (ownedCountAdTech[index] == 0)
        {
            ZUIManager.Instance.OpenPopup(popupAdTechs[index]);
        }
        else if (ownedCountAdTech[index] > 0)
        {
            flagUseAdvanceTech[index] = !flagUseAdvanceTech[index];
            if (flagUseAdvanceTech[index])
            {
                iconSelectTechs[index].DOFade(1f, 0f);
                shownCountAdTech[index]--;
            }
            else
            {
                iconSelectTechs[index].DOFade(0f, 0f);
                shownCountAdTech[index]++;
            }
            BoostHandler.Instance.ChooseBoost((BoosterKind)index);
        }

        switch ((BoosterKind)index)
        {
            case BoosterKind.RefinedAmmo:
                txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_damage.Replace("%{number}","25"));
                break;
            case BoosterKind.RefinedGun:
                txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_rating.Replace("%{number}", "25"));
                break;
            case BoosterKind.SystemOverclocking:
                txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_skill.Replace("%{number}", "25"));
                break;
            case BoosterKind.BackUpFuel:
                txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_hp.Replace("%{number}", "25"));
                break;
        }
    }
    /// <summary>
    /// CheckEnoughGemPack already deducts the gems when it returns true, so no separate payment
    /// step follows. Both counts are then replaced by the booster's new stored total and its buy
    /// icon is hidden. ZUIManager.Back is called, and the purchase is appended to the server log
    /// before UpdateToServer.
    /// </summary>
    public void BuyAdTechPackOne(int index)
    {
        var kind = (BoosterKind)index;
        var boost = BoostHandler.Instance.GetBoost(kind);
        bool canBuy = CheckEnoughGemPack(GameUnitWrapper.Instance.Gem, boost.gemToBuy[0]);
        if (!canBuy)
        {
            ZUIManager.Instance.OpenPopup(popupEnoughGemAdTech);
            return;
        }
        boost.AddBoostNumber(boost.numberOfBoostCanBuy[0]);
        shownCountAdTech[index] = boost.numberOfBoost;
        ownedCountAdTech[index] = boost.numberOfBoost;
        iconBuyAdvancedTechs[index].DOFade(0f, 0f);
        ZUIManager.Instance.Back();

        GameStatistic.Instance.logForServer += "Gem -" + boost.gemToBuy[0] + ", Booster +" + boost.numberOfBoostCanBuy[0] + " " + kind.ToString() + " buy booster";
        GameStatistic.Instance.UpdateToServer();
    }
    /// <summary>
    /// Same steps as BuyAdTechPackOne, but uses pack index 1 for the price and the amount.
    /// </summary>
    public void BuyAdTechPackTwo(int index)
    {
        var kind = (BoosterKind)index;
        var boost = BoostHandler.Instance.GetBoost(kind);
        bool canBuy = CheckEnoughGemPack(GameUnitWrapper.Instance.Gem, boost.gemToBuy[1]);
        if (!canBuy)
        {
            ZUIManager.Instance.OpenPopup(popupEnoughGemAdTech);
            return;
        }
        boost.AddBoostNumber(boost.numberOfBoostCanBuy[1]);
        shownCountAdTech[index] = boost.numberOfBoost;
        ownedCountAdTech[index] = boost.numberOfBoost;
        iconBuyAdvancedTechs[index].DOFade(0f, 0f);
        ZUIManager.Instance.Back();

        GameStatistic.Instance.logForServer += "Gem -" + boost.gemToBuy[1] + ", Booster +" + boost.numberOfBoostCanBuy[1] + " " + kind.ToString() + " buy booster";
        GameStatistic.Instance.UpdateToServer();
    }
    /// <summary>
    /// Deducts gemCheck through MinusGem when the player can afford it. Example: 15 gems against a
    /// price of 20 returns false and takes nothing, while 20 gems returns true and leaves 0.
    /// </summary>
    bool CheckEnoughGemPack(int gemCurrent, int gemCheck)
    {
        if (gemCurrent >= gemCheck)
        {
            GameUnitWrapper.Instance.MinusGem(gemCheck);
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Back runs before the shop opens. CurActivePopup is read right after OpenPopup, so it refers
    /// to the shop just opened when tab 3 is forced.
    /// </summary>
    void OpenPopupEnoughGem()
    {
        ZUIManager.Instance.Back();
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.
            GetComponent<PanelShop>().
            ForceOpenTabShop(3);
    }
    public void Back()
    {
        ZUIManager.Instance.Back();
    }
}
