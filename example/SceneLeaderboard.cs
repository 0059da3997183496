// The weekly leaderboard: "UI-Leaderboard" (UILeaderboard) with its five league cards, the prizes,
// the week's countdown, the list popup holding the two league lists (each a loop list with one
// template row) and the rules popup; the league handler; and "UI-Profiler".
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scene
{
    public static UILeaderboard Leaderboard;

    static partial void BuildLeaderboard(Transform root)
    {
        new GameObject("FakeLeaderboardHandler").AddComponent<FakeLeaderboardHandler>().transform.SetParent(root);

        var screen = new GameObject("UI-Leaderboard");
        screen.transform.SetParent(root);
        Leaderboard = screen.AddComponent<UILeaderboard>();
        var listPopup = SceneFiller.Create<Popup>("popupShowListLeaderboard", screen.transform);
        Leaderboard.popupShowListLeaderboard = listPopup;
        var yourLeague = LeagueList<UIScrollViewLBYourLeague, ItemLBYourLeague>("uiScrollViewYourLeague", listPopup.transform,
            view => view.uiLeaderboard = Leaderboard);
        var topLeague = LeagueList<UIScrollViewLBTopLeague, ItemLBTopLeague>("uIScrollViewLBTopLeague", listPopup.transform,
            view => view.uiLeaderboard = Leaderboard);
        Leaderboard.uiScrollViewYourLeague = yourLeague;
        Leaderboard.uIScrollViewLBTopLeague = topLeague;
        topLeague.gameObject.SetActive(false);
        AddButton("btnTabYourLeague", listPopup.transform, () => Leaderboard.OpenScrollViewLeaderboard(0));
        AddButton("btnTabTopLeague", listPopup.transform, () => Leaderboard.OpenScrollViewLeaderboard(1));
        AddButton("btnClose", listPopup.transform, Leaderboard.ClosePopup);
        listPopup.gameObject.SetActive(false);

        SceneFiller.Fill(Leaderboard, screen, new Dictionary<string, int>
        {
            { "statisLeaderboardUsers", 5 }, { "txtAmountPrizes", 3 }, { "sprIconSTTs", 3 }, { "sprIconLeaderboardUpOrDowns", 2 }
        });
        // Each card is a button holding its league's info group and its loading spinner.
        for (int i = 0; i < Leaderboard.statisLeaderboardUsers.Length; i++)
        {
            var card = Leaderboard.statisLeaderboardUsers[i];
            foreach (Component part in new Component[] { card.imgIconTop3, card.txtCurrentRank, card.imgIconUpOrDownRank })
            {
                part.transform.SetParent(card.groupInfoLeaderboard);
            }
            card.objectLoadingData.gameObject.SetActive(false);
            int kind = i;
            card.groupInfoLeaderboard.parent.gameObject.AddComponent<Button>().onClick.AddListener(() => Leaderboard.OnClickGetListLeaderboard(kind));
        }
        Leaderboard.countDown.gameObject.AddComponent<TextMeshProUGUI>();
        Leaderboard.popupLeaderboardRules.gameObject.SetActive(false);
        AddButton("btnRules", screen.transform, Leaderboard.OnClickPopupLeaderboardRules);
        AddButton("btnClose", screen.transform, Leaderboard.ClosePopup);
        screen.SetActive(false);

        var profiler = SceneFiller.Create<UIProfiler>("UI-Profiler", root);
        AddButton("btnClose", profiler.transform, () => ZUIManager.Instance.Back());
        profiler.gameObject.SetActive(false);
    }

    /// <summary>A league list under the list popup: its loop list shows copies of one template row, which opens the profile.</summary>
    static TView LeagueList<TView, TRow>(string name, Transform parent, System.Action<TView> link)
        where TView : ScrollLoopManager where TRow : ScrollLoopItem
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        var view = go.AddComponent<TView>();
        link(view);
        SceneFiller.Fill(view, go);
        var content = new GameObject("Content").transform;
        content.SetParent(view.mLoopListView.transform);
        view.mLoopListView.ContentTransform = content;
        var row = SceneFiller.Create<TRow>(typeof(TRow).Name, view.mLoopListView.transform);
        row.gameObject.AddComponent<Button>();
        row.gameObject.AddComponent<RowClick>();
        row.gameObject.SetActive(false);
        view.mLoopListView.ItemPrefabList.Add(row.gameObject);
        return view;
    }

}

/// <summary>
/// The row prefab's click handler set in the inspector, which Unity keeps on every copy of the row:
/// each copy's button calls its own row.
/// </summary>
class RowClick : MonoBehaviour
{
    void Awake()
    {
        var row = GetComponent<ScrollLoopItem>();
        GetComponent<Button>().onClick.AddListener(row is ItemLBYourLeague yourRow ? yourRow.OpenProfiler : ((ItemLBTopLeague)row).OpenProfiler);
    }
}
