// The data area's scene objects: GameStatistic (the server sync) and the menu's event buttons
// (UIEventManager): the Holi and Carnival boxes, each holding its open button (a label as first
// child) and its countdown text.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    public static UIEventManager EventManager;

    static partial void BuildData(Transform root)
    {
        SceneFiller.Create<GameStatistic>("GameStatistic", root);
        EventManager = SceneFiller.Create<UIEventManager>("UI-Event", root);
        EventBox(EventManager.boxUIHoli, EventManager.btnOpenUIHoli, EventManager.txtTimerHoli);
        EventBox(EventManager.boxUICarnival, EventManager.btnOpenUICarnival, EventManager.txtTimerCarnival);
    }

    static void EventBox(RectTransform box, Button button, ClockCountDownToTargetDayUseUTC timer)
    {
        button.transform.SetParent(box);
        new GameObject("txtLabel").AddComponent<TextMeshProUGUI>().transform.SetParent(button.transform);
        timer.transform.SetParent(box);
        if (timer.GetComponent<TextMeshProUGUI>() == null) timer.gameObject.AddComponent<TextMeshProUGUI>();
    }
}
