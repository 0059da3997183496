/*
 * Fills the row of reward slots for the campaign level and difficulty the player picks. The row is
 * rebuilt on each CampainLevelManager.OnChooseDifficult event, subscribed in Awake and removed in
 * OnDestroy. SetupActiveSlotReward first hides every slot and its button and stops any earlier
 * reveal. It then fills one slot per reward, sets the icon, amount and info-popup click for each
 * reward type, and marks all of them with a claimed tick when the reward was already taken.
 * Finally a tagged MEC coroutine turns the slot buttons on one by one.
 */
using System.Collections.Generic;
using DG.Tweening;
using MEC;
using Michsky.UI.ModernUIPack;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardLevelManager : MonoBehaviour
{
    [TableList]
    public UIGroupSlotReward[] uiGruopSlotRewards;

    /// <summary>
    /// The tag lets a new setup kill the previous reveal coroutine before starting its own.
    /// </summary>
    private const string tagCoroutineRewardPlayGame = "RewardsPlayGame";

    /// <summary>
    /// Inspector-bound widgets for one reward slot, edited as a table row.
    /// </summary>
    [System.Serializable]
    public class UIGroupSlotReward
    {
        public GameObject slotItemObject;
        public Button btnSelectSlotItem;
        public Image iconSlotItemObject;
        public TextMeshProUGUI txtAmountItem;
        public GameObject iconModule;
        public GameObject iconTickClaimed;
    }

    private void Awake()
    {
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
    }

    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
    }

    /// <summary>
    /// The level argument is not used. Whether the reward is claimed comes from the singleton's
    /// current difficulty and level.
    /// </summary>
    private void EventChooseDifficult(CampainLevel level, LevelRewardInfo rewardInfo)
    {
        SetupActiveSlotReward(rewardInfo.GetListReward(),
            Singleton<CampainLevelManager>.Instance.IsRewardClaimed(
                Singleton<CampainLevelManager>.Instance.CurrentDifficult,
                Singleton<CampainLevelManager>.Instance.CurrentLevel));
    }

    /// <summary>
    /// The list must not have more entries than uiGruopSlotRewards, or indexing a slot throws.
    /// Item2 must match its unit: a boxed int for Money, Gem, HonorPoint and Energy, and a
    /// KeyValuePair of kind and count for module and Boost entries. Otherwise the unboxing cast
    /// throws.
    /// </summary>
    public void SetupActiveSlotReward(List<System.Tuple<GameUnit, object>> listReward, bool isClaimed = false)
    {
        // Hides every slot first, so slots beyond a shorter new list don't keep a previous level's
        // rewards.
        for (var i = 0; i < uiGruopSlotRewards.Length; i++)
        {
            uiGruopSlotRewards[i].slotItemObject.SetActive(false);
            uiGruopSlotRewards[i].btnSelectSlotItem.gameObject.SetActive(false);
        }

        // Without this, a reveal still running for a longer earlier list would switch on buttons
        // for slots that are now hidden.
        Timing.KillCoroutines(tagCoroutineRewardPlayGame);

        var amount = listReward.Count;
        for (var i = 0; i < amount; i++)
        {
            var itemRewardSlot = uiGruopSlotRewards[i];
            itemRewardSlot.slotItemObject.SetActive(true);
            // Slots are reused across levels, so old popup handlers are removed before the new one
            // is added.
            itemRewardSlot.btnSelectSlotItem.onClick.RemoveAllListeners();
            var gameUnit = listReward[i].Item1;
            switch (gameUnit)
            {
                case GameUnit.Money:
                    itemRewardSlot.txtAmountItem.SetText("{0}", (int) listReward[i].Item2);
                    itemRewardSlot.iconModule.SetActive(false);
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconMoney;
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                    });
                    break;
                case GameUnit.Gem:
                    itemRewardSlot.txtAmountItem.SetText("{0}", (int) listReward[i].Item2);
                    itemRewardSlot.iconModule.SetActive(false);
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGem;
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems);
                    });
                    break;
                case GameUnit.HonorPoint:
                    itemRewardSlot.txtAmountItem.SetText("{0}", (int) listReward[i].Item2);
                    itemRewardSlot.iconModule.SetActive(false);
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconHonorPoint;
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                            UIPopupInfoMini.PopupMiniKind.HonorPoint);
                    });
                    break;
                // Energy slots get no click listener, so their button opens nothing.
                case GameUnit.Energy:
                    itemRewardSlot.txtAmountItem.SetText("{0}", (int) listReward[i].Item2);
                    itemRewardSlot.iconModule.SetActive(false);
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconEnergy;
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    break;
                // Module rewards show the module marker, and the sprite is indexed by the kind's
                // enum value.
                case GameUnit.ModuleAircraft:
                    itemRewardSlot.iconModule.SetActive(true);
                    var infoModuleAircraft =
                        (KeyValuePair<AircraftKind, int>) listReward[i].Item2;
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[
                            (int) infoModuleAircraft.Key];
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    // Doubles the native size for module icons only. Currency and Boost icons keep
                    // native size.
                    itemRewardSlot.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                    itemRewardSlot.txtAmountItem.SetText("{0}", infoModuleAircraft.Value);
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        // The kind is stored on the popup before ShowPopupMini, so the popup can
                        // tell which aircraft module to describe.
                        Singleton<UIPopupInfoMini>.Instance.aircraftKind = infoModuleAircraft.Key;
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                            UIPopupInfoMini.PopupMiniKind.XAircraftModule);
                    });
                    break;
                case GameUnit.ModuleWingman:
                    itemRewardSlot.iconModule.SetActive(true);
                    var infoModuleWingMan =
                        (KeyValuePair<WingmanKind, int>) listReward[i].Item2;
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[
                            (int) infoModuleWingMan.Key];
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                    itemRewardSlot.txtAmountItem.SetText("{0}", infoModuleWingMan.Value);
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.wingmanKind = infoModuleWingMan.Key;
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                            UIPopupInfoMini.PopupMiniKind.XWingmanModule);
                    });
                    break;
                case GameUnit.ModuleDevice:
                    itemRewardSlot.iconModule.SetActive(true);
                    var infoModuleDevice =
                        (KeyValuePair<DeviceKind, int>) listReward[i].Item2;
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[
                            (int) infoModuleDevice.Key];
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                    itemRewardSlot.txtAmountItem.SetText("{0}", infoModuleDevice.Value);
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.deviceKind = infoModuleDevice.Key;
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                            UIPopupInfoMini.PopupMiniKind.XDeviceModule);
                    });
                    break;
                case GameUnit.Boost:
                    var infoModuleBoost =
                        (KeyValuePair<BoosterKind, int>) listReward[i].Item2;
                    itemRewardSlot.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[
                            (int) infoModuleBoost.Key];
                    itemRewardSlot.iconSlotItemObject.SetNativeSize();
                    itemRewardSlot.txtAmountItem.SetText("{0}", infoModuleBoost.Value);
                    itemRewardSlot.iconModule.SetActive(false);
                    itemRewardSlot.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        // Maps the booster kind to its popup kind. For any other BoosterKind no
                        // popup kind is shown after ForceOpen.
                        switch (infoModuleBoost.Key)
                        {
                            case BoosterKind.RefinedAmmo:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                                    UIPopupInfoMini.PopupMiniKind.RefinedAmmo);
                                break;
                            case BoosterKind.RefinedGun:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                                    UIPopupInfoMini.PopupMiniKind.RefinedGun);
                                break;
                            case BoosterKind.SystemOverclocking:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                                    UIPopupInfoMini.PopupMiniKind.SystemOverClocking);
                                break;
                            case BoosterKind.BackUpFuel:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(
                                    UIPopupInfoMini.PopupMiniKind.BackUpFuel);
                                break;
                        }
                    });
                    break;
            }

            // A claimed reward hides its amount and shows only the tick. Otherwise the tick is
            // hidden, so a reused slot loses an earlier claimed mark.
            if (isClaimed)
            {
                itemRewardSlot.txtAmountItem.SetText(string.Empty);
            }

            itemRewardSlot.iconTickClaimed.SetActive(isClaimed);
        }

        // CancelWith ties the reveal to this GameObject, stopping it when the object is destroyed
        // or inactive.
        Timing.RunCoroutine(_TimingActiveSlotReward(amount).CancelWith(gameObject), tagCoroutineRewardPlayGame);
    }

    /// <summary>
    /// Waits 0.08 s, then shows one button every 0.035 s. For three rewards the buttons appear at
    /// 0.08, 0.115 and 0.15 s.
    /// </summary>
    private IEnumerator<float> _TimingActiveSlotReward(int amount)
    {
        yield return Timing.WaitForSeconds(0.08f);
        for (var i = 0; i < amount; i++)
        {
            uiGruopSlotRewards[i].btnSelectSlotItem.gameObject.SetActive(true);
            yield return Timing.WaitForSeconds(0.035f);
        }
    }
}
