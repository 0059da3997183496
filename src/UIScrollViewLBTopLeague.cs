/*
 * Shows the top league list for the kind chosen in UILeaderboard, plus the player's own rank,
 * avatar, name and score. Each enable requests the list from FakeLeaderboardHandler and shows a
 * loading object; OnGotTopLeague fills the loop view, building it on the first result and only
 * resizing and refreshing it after that. On failure a refresh button lets the user send the
 * request again.
 */
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollViewLBTopLeague : ScrollLoopManager
{
    public UILeaderboard uiLeaderboard;
    public List<FakeUserLeaderboardInfo> dataFakeUsers;
    [Header("Info Current Player")]
    public TextMeshProUGUI txtSTT;
    public Image avatar;
    public Text txtName;
    public TextMeshProUGUI txtNumberLeaderboardPilot;
    [Header("Refesh LB")]
    public Button btnRefreshData;
    public RectTransform objectLoadingData;
    /// <summary>
    /// False until the first result builds the loop view; later results reuse it.
    /// </summary>
    private bool isInitLoopVew =  false;

    void Start ()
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
        Singleton<FakeLeaderboardHandler>.Instance.OnGotTopLeague += OnGotTopLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetTopLeagueFail += OnGetTopLeagueFail;
        GetListLeaderboard();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<FakeLeaderboardHandler>.Instance.OnGotTopLeague -= OnGotTopLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetTopLeagueFail -= OnGetTopLeagueFail;
    }

    void GetListLeaderboard()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OpenTopLeague(uiLeaderboard.leaderboardKindGetList);
        btnRefreshData.gameObject.SetActive(false);
        objectLoadingData.gameObject.SetActive(true);
    }
    private void OnGotTopLeague(LeaderboardKind lbKind, int userRank, List<FakeUserLeaderboardInfo> fakeUsers)
    {
        // Results for any kind other than the handler's current top leaderboard are ignored, so a
        // late reply for an earlier kind does not overwrite the list.
        if(Singleton<FakeLeaderboardHandler>.Instance.currentTopLeaderboard != lbKind)
        {
            return;
        }

        // Ranks above 99999 show as 99999+.
        txtSTT.SetText((userRank > 99999) ? "99999+" : userRank.ToString());
        avatar.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[Singleton<UserInfoHandler>.Instance.UserInfo.idAvatar];
        avatar.SetNativeSize();
        avatar.rectTransform.sizeDelta *= 1.5f;

        txtName.text = Singleton<UserInfoHandler>.Instance.UserInfo.name;
        txtNumberLeaderboardPilot.SetText(Singleton<FakeLeaderboardHandler>.Instance.GetUserLeaderboardScore(lbKind).score.ToString());

        dataFakeUsers = fakeUsers;
        // The first result sets totalItemCount and builds the view; later ones change the count,
        // redraw shown rows and scroll back to the first item.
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
    private void OnGetTopLeagueFail(LeaderboardKind lbKind)
    {
        if (Singleton<FakeLeaderboardHandler>.Instance.currentTopLeaderboard != lbKind)
        {
            return;
        }
        btnRefreshData.gameObject.SetActive(true);
    }
}
