using Coffee.UIExtensions;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled row of the looping device list, the sibling of ItemSlotWingman. SetItemData rebinds it
/// to a new device each time it scrolls into view.
/// </summary>
public class ItemSlotDevice : ScrollLoopSubItem
{
    public Button btnOpenDetailDevice;
    public Image cursorSelect;
    public Slider sliderStar;
    public Image imgIconSlot;
    public UIEffect imgEffectIconSlot;
    public GameObject objIconCanBuy;
    public GameObject objNumberSlot;
    public TextMeshProUGUI txtNumberSlot;

    private UISelectDeviceManager uiSelectDeviceManager;
    private DeviceInfo deviceInfo;
    private DeviceKind deviceKindCache;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        uiSelectDeviceManager = input as UISelectDeviceManager;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);
        if (uiSelectDeviceManager.indexSelectDevice == itemIndex)
        {
            uiSelectDeviceManager.itemSelected = this;
        }

        if (!uiSelectDeviceManager.lstItemSlotDevice.Contains(this))
        {
            uiSelectDeviceManager.lstItemSlotDevice.Add(this);
        }

        deviceInfo = uiSelectDeviceManager.listDeviceInfoCache[itemIndex];
        deviceKindCache = deviceInfo.id;
        SetupSlotSelected(deviceKindCache);
        // The enum value indexes iconDeviceKinds, so that array must follow the DeviceKind order.
        imgIconSlot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)deviceKindCache];
        imgIconSlot.SetNativeSize();
        imgIconSlot.rectTransform.sizeDelta *= 2;

        SetupStateDevice();

        sliderStar.value = deviceInfo.GetRank();
        btnOpenDetailDevice.onClick.RemoveAllListeners();
        btnOpenDetailDevice.onClick.AddListener(() =>
        {
            uiSelectDeviceManager.OnClickSelectDevice(itemIndex);
            uiSelectDeviceManager.itemSelected = this;
        });
    }

    /// <summary>
    /// Locked devices are toned; the buy icon shows only for Unlocked, not yet Bought.
    /// </summary>
    public void SetupStateDevice()
    {
        imgEffectIconSlot.toneLevel = deviceInfo.state == EquipmentState.Locking ? 1f : 0f;
        objIconCanBuy.SetActive(deviceInfo.state == EquipmentState.Unlocked);
    }

    /// <summary>
    /// Shows the one-based number of the first unlocked slot holding this device.
    /// </summary>
    public void SetupSlotSelected(DeviceKind deviceKind)
    {
        var amount = Singleton<SlotHandler>.Instance.GetNumberOfUnlockedSlot();
        for (var i = 0; i < amount; i++)
        {
            var slotInfo = Singleton<SlotHandler>.Instance.GetSlot(i);
            bool holds = slotInfo.isUnlocked && slotInfo.CheckUsingDeviceKind(deviceKind);
            objNumberSlot.SetActive(holds);
            if (holds)
            {
                txtNumberSlot.SetText("{0}", i + 1);
                break;
            }
        }
    }
}
