using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The small info popup of a reward or shop item: its icon and a line about it. It stays outside
/// ZUI's popup stack, so callers ForceOpen it, set the module kind if any, then ShowPopupMini.
/// </summary>
public class UIPopupInfoMini : Singleton<UIPopupInfoMini>
{
    public enum PopupMiniKind
    {
        Money,
        Gems,
        HonorPoint,
        PointQuest,
        XAircraftModule,
        XWingmanModule,
        XDeviceModule,
        RefinedAmmo,
        RefinedGun,
        SystemOverClocking,
        BackUpFuel,
    }

    public Image imgIcon;
    public TextMeshProUGUI txtInfo;
    public TextMeshProUGUI txtAmount;
    public Button btnClose;

    [HideInInspector] public AircraftKind aircraftKind;
    [HideInInspector] public WingmanKind wingmanKind;
    [HideInInspector] public DeviceKind deviceKind;

    protected override void Awake()
    {
        base.Awake();
        btnClose.onClick.AddListener(() => gameObject.SetActive(false));
    }

    /// <summary>
    /// Shows the popup, inactive as it may be, so Instance finds it.
    /// </summary>
    public static void ForceOpen()
    {
        FindObjectsOfType<UIPopupInfoMini>(true)[0].gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the popup for the kind: the term "popup_mini_" + kind, where %{name} is the module's
    /// kind. A positive amount shows as "x" + amount.
    /// </summary>
    public void ShowPopupMini(PopupMiniKind kind, int amount = 0)
    {
        var resources = ResourceChapter.Instance;
        string name = string.Empty;
        switch (kind)
        {
            case PopupMiniKind.Money:
                imgIcon.sprite = resources.sprIconMoney;
                break;
            case PopupMiniKind.Gems:
                imgIcon.sprite = resources.sprIconGem;
                break;
            case PopupMiniKind.HonorPoint:
                imgIcon.sprite = resources.sprIconHonorPoint;
                break;
            case PopupMiniKind.PointQuest:
                imgIcon.sprite = resources.sprIconQuestPoint;
                break;
            case PopupMiniKind.XAircraftModule:
                imgIcon.sprite = resources.iconAircraftKinds[(int) aircraftKind];
                name = aircraftKind.ToString();
                break;
            case PopupMiniKind.XWingmanModule:
                imgIcon.sprite = resources.iconWingManKinds[(int) wingmanKind];
                name = wingmanKind.ToString();
                break;
            case PopupMiniKind.XDeviceModule:
                imgIcon.sprite = resources.iconDeviceKinds[(int) deviceKind];
                name = deviceKind.ToString();
                break;
            default:
                // The booster kinds follow BoosterKind's order from RefinedAmmo on.
                imgIcon.sprite = resources.iconBoostKinds[kind - PopupMiniKind.RefinedAmmo];
                break;
        }

        imgIcon.SetNativeSize();
        txtInfo.SetText(LocalizationManager.GetTermTranslation("popup_mini_" + kind).Replace("%{name}", name));
        txtAmount.SetText(amount > 0 ? "x" + amount : string.Empty);
    }
}
