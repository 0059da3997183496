/*
 * Keeps the carnival event button in line with XmasEventManager state, redrawing it at start and
 * whenever I2 Localization raises its localize event so the button text follows the current
 * language. The handler is removed in OnDestroy so a destroyed object is not called.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIEventManager : MonoBehaviour
{
    [Header("Holi")]
    public RectTransform boxUIHoli;
    public Button btnOpenUIHoli;
    public ClockCountDownToTargetDayUseUTC txtTimerHoli;

    [Header("Carnival")]
    public RectTransform boxUICarnival;
    public Button btnOpenUICarnival;
    public ClockCountDownToTargetDayUseUTC txtTimerCarnival;

    private void Awake()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent += RefeshEvent;
    }

    void Start()
    {
        RefeshEvent();
    }

    private void OnDestroy()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= RefeshEvent;
    }

    void RefeshEvent()
    {
        // Listeners are cleared first because this runs on every language change; without it each
        // refresh would add another OpenPopup call.
        btnOpenUICarnival.onClick.RemoveAllListeners();
        if (Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            btnOpenUICarnival.interactable = true;
            btnOpenUICarnival.onClick.AddListener(delegate ()
            {
                ZUIManager.Instance.OpenPopup("UI-EventCarnival");
            });
            btnOpenUICarnival.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().SetText(I2.Loc.LocalizationManager.GetTermTranslation("key_open"));
            txtTimerCarnival.GetComponent<TMPro.TextMeshProUGUI>().SetText(string.Empty);
            // A running event's box is moved to first place among its siblings.
            boxUICarnival.SetAsFirstSibling();
        }
        else
        {
            btnOpenUICarnival.interactable = false;
            // An event not yet open shows coming-soon text and counts down to the start date; a
            // closed event shows the off text and no timer.
            if (!Singleton<XmasEventManager>.Instance.IsEventOpen())
            {
                btnOpenUICarnival.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().SetText(I2.Loc.LocalizationManager.GetTermTranslation("key_comming_soon"));
                txtTimerCarnival.SetTargetDate(Singleton<XmasEventManager>.Instance.GetStartDate());
            }
            else if (Singleton<XmasEventManager>.Instance.IsEventClosed())
            {
                btnOpenUICarnival.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().SetText(I2.Loc.LocalizationManager.GetTermTranslation("key_off"));
                txtTimerCarnival.GetComponent<TMPro.TextMeshProUGUI>().SetText(string.Empty);
            }
        }
    }
}
