/*
 * Same flow as the top league list, for the player's own league: each enable requests the league
 * for the kind stored in UILeaderboard, shows a loading object and hides the refresh button, and
 * results fill the loop view. OnGotYourLeague is also handled by UILeaderboard, so one reply can
 * update both the summary entry and this list.
 */
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollViewLBYourLeague : ScrollLoopManager
{
    public UILeaderboard uiLeaderboard;
    public List<FakeUserLeaderboardInfo> dataFakeUsers;
    [Header("Refesh LB")]
    public Button btnRefreshData;
    public RectTransform objectLoadingData;
    private bool isInitLoopVew = false;

    void Start()
    {
        btnRefreshData.onClick.RemoveAllListeners();
        btnRefreshData.onClick.AddListener(delegate ()
        {
            GetListLeaderboard();
        });
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague += OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail += OnGetYourLeagueFail;
        GetListLeaderboard();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague -= OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail -= OnGetYourLeagueFail;
    }

    void GetListLeaderboard()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OpenYourLeague(uiLeaderboard.leaderboardKindGetList);
        btnRefreshData.gameObject.SetActive(false);
        objectLoadingData.gameObject.SetActive(true);
    }

    private void OnGotYourLeague(LeaderboardKind lbKind, List<FakeUserLeaderboardInfo> fakeUsers)
    {
        // Only the handler's current own-league kind is accepted; replies for any other kind,
        // including ones UILeaderboard requests for its summary entries, are dropped here.
        if (Singleton<FakeLeaderboardHandler>.Instance.currentYourLeaderboard != lbKind)
        {
            return;
        }

        dataFakeUsers = fakeUsers;
        // Built once on the first result; later results resize, redraw and scroll to the top.
        if (!isInitLoopVew)
        {
            isInitLoopVew = true;
            totalItemCount = dataFakeUsers.Count;
            SetupScrollLoopView();
        }
        else
        {
            mLoopListView.SetListItemCount(dataFakeUsers.Count, false);
            mLoopListView.RefreshAllShownItem();
            mLoopListView.MovePanelToItemIndex(0, 0);
        }
        objectLoadingData.gameObject.SetActive(false);
    }
    private void OnGetYourLeagueFail(LeaderboardKind lbKind)
    {
        if (Singleton<FakeLeaderboardHandler>.Instance.currentYourLeaderboard != lbKind)
        {
            return;
        }
        // Shows the refresh button so the request can be sent again.
        btnRefreshData.gameObject.SetActive(true);
    }
}
