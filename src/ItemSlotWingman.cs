/*
 * Drives one pooled entry in the wingman selection scroll list, filling it from the manager's
 * cached wingman list at the index the scroll loop hands it. Init stores the owning manager, and
 * it must run before SetItemData, which uses it for every lookup. SetItemData then registers the
 * entry, picks the icon, marks the equipped slot number, tints by lock state and rebinds the
 * click. The manager's selected index and its itemSelected field are shared state that both the
 * data refresh and the click handler write.
 */
using System.Linq;
using Coffee.UIExtensions;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemSlotWingman : ScrollLoopSubItem
{
    public Button btnOpenDetailWingman;
    public Image cursorSelect;
    public Slider sliderStar;
    public Image imgIconSlot;
    public UIEffect imgEffectIconSlot;
    public GameObject objIconCanBuy;
    public GameObject objNumberSlot;
    public TextMeshProUGUI txtNumberSlot;

    private UISelectWingmanManager uiSelectWingmanManager;
    private WingmanInfo wingmanInfo;
    private WingmanKind wingmanKindCache;
    private int indexRealWingman;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        // Stays null if the scroll manager is not a UISelectWingmanManager, and SetItemData would
        // then fail on its first access.
        uiSelectWingmanManager = input as UISelectWingmanManager;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);
        // When an entry is refreshed with the manager's selected index, it becomes the selected
        // item, so the selection follows the data even after the entry is reused for another
        // index.
        if (uiSelectWingmanManager.indexSelectWingman == itemIndex)
        {
            uiSelectWingmanManager.itemSelected = this;
        }

        // The Contains check stops an entry from being listed twice when SetItemData runs on it
        // again with a different index.
        if (!uiSelectWingmanManager.lstItemSlotWingman.Contains(this))
        {
            uiSelectWingmanManager.lstItemSlotWingman.Add(this);
        }

        wingmanInfo = uiSelectWingmanManager.listWingmanInfoCache[itemIndex];
        wingmanKindCache = wingmanInfo.id;
        indexRealWingman = (int)wingmanKindCache;
        SetupSlotSelected(wingmanKindCache);
        imgIconSlot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[indexRealWingman];
        imgIconSlot.SetNativeSize();
        // Doubles the sprite's native size, for example 64x64 becomes 128x128.
        imgIconSlot.rectTransform.sizeDelta *= 2;

        SetupStateWingman();

        sliderStar.value = wingmanInfo.GetRank();
        // Clears the handlers from an earlier SetItemData so a click reports only the current
        // index, which the lambda captures.
        btnOpenDetailWingman.onClick.RemoveAllListeners();
        btnOpenDetailWingman.onClick.AddListener(() =>
        {
            uiSelectWingmanManager.OnClickSelectWingman(itemIndex);
            uiSelectWingmanManager.itemSelected = this;
        });
    }

    /// <summary>
    /// Locked wingmen get full tone (toneLevel 1). Only Unlocked, not yet Bought, wingmen show the
    /// can-buy marker. Other states leave both unchanged.
    /// </summary>
    public void SetupStateWingman()
    {
        switch (wingmanInfo.state)
        {
            case EquipmentState.Locking:
                imgEffectIconSlot.toneLevel = 1f;
                objIconCanBuy.SetActive(false);
                break;
            case EquipmentState.Unlocked:
                imgEffectIconSlot.toneLevel = 0f;
                objIconCanBuy.SetActive(true);
                break;
            case EquipmentState.Bought:
                imgEffectIconSlot.toneLevel = 0f;
                objIconCanBuy.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Checks wingmanKindCache, which SetItemData sets first, rather than the argument. The loop
    /// stops at the first slot using it, so the lowest slot wins: a match at i = 2 shows "3".
    /// </summary>
    public void SetupSlotSelected(WingmanKind wingmanKind)
    {
        var amount = Singleton<SlotHandler>.Instance.GetNumberOfUnlockedSlot();
        for (var i = 0; i < amount; i++)
        {
            var slotInfo = Singleton<SlotHandler>.Instance.GetSlot(i);
            if (slotInfo.isUnlocked)
            {
                if (slotInfo.CheckUsingWingmanKind(wingmanKindCache))
                {
                    objNumberSlot.SetActive(true);
                    txtNumberSlot.SetText("{0}", i + 1);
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
