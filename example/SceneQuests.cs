// The daily quests (UI-DailyQuest: four cards stacked by the
// layout group, and the replace popup), the main menu's page snap
// (UIMenuManager) and the flying reward items (AnimationSpawnItemUI).
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    public static UIMenuManager MenuManager;
    public static UIDailyQuest DailyQuest;

    static partial void BuildQuests(Transform root)
    {
        MenuManager = SceneFiller.Create<UIMenuManager>("UIMenuManager", root);
        // uiUpgrade is the hangar's screen (BuildHangar sets it), not the filler's placeholder.
        Object.Destroy(MenuManager.uiUpgrade.gameObject);
        for (int i = 0; i < 3; i++)
        {
            new GameObject("page_" + i).transform.SetParent(MenuManager.scrollSnap.content);
        }

        DailyQuest = SceneFiller.Create<UIDailyQuest>("UI-DailyQuest", root,
            new Dictionary<string, int> { { "itemDailyQuests", 4 }, { "txtAmountRewards", 3 } });
        foreach (var card in DailyQuest.itemDailyQuests)
        {
            card.transform.SetParent(DailyQuest.verticalLayoutGroupContent.transform);
            var active = card.stateActiveQuest;
            foreach (Component part in new Component[] { card.imgBarProgressQuest, card.txtProgressQuest, card.txtNameQuest,
                         card.txtDescriptionQuest, card.btnResetQuest, card.btnGoQuest })
            {
                part.transform.SetParent(active);
            }
            new GameObject("imgIcon").transform.SetParent(card.btnGoQuest.transform);
            new GameObject("txtLabel").AddComponent<TextMeshProUGUI>().transform.SetParent(card.btnGoQuest.transform);
            // Each reward: a box holding its icon button first, then its amount.
            for (int i = 0; i < card.txtAmountRewards.Length; i++)
            {
                var box = new GameObject("reward_" + i).transform;
                box.SetParent(active);
                new GameObject("btnIcon").AddComponent<Button>().transform.SetParent(box);
                card.txtAmountRewards[i].transform.SetParent(box);
            }
        }

        var popup = DailyQuest.popupReplaceQuest;
        DailyQuest.txtReplaceTimeLeft.transform.SetParent(popup.transform);
        DailyQuest.btnConfirmReplace.transform.SetParent(popup.transform);
        var btnCancel = new GameObject("btnCancel").AddComponent<Button>();
        btnCancel.transform.SetParent(popup.transform);
        btnCancel.onClick.AddListener(() => ZUIManager.Instance.Back());
        popup.gameObject.SetActive(false);

        SceneFiller.Create<AnimationSpawnItemUI>("AnimationSpawnItemUI", root);
    }
}
