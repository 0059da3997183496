/*
 * Drives the leaderboard popup: one summary entry per LeaderboardKind, indexed by the kind's int
 * value, shows the player's rank and movement for that kind. OnEnable subscribes to
 * FakeLeaderboardHandler and requests each kind's league; each entry stays locked behind a loading
 * object until OnGotYourLeague arrives, and a failed request is sent again. Clicking an entry
 * stores the chosen kind in leaderboardKindGetList before opening the list popup, whose scroll
 * views read it when they enable. Reward results play a gem animation at each rewarded kind's
 * icon.
 */
using MEC;
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILeaderboard : Popup
{
    [Header("UI")]
    public StatisLeaderboardUser[] statisLeaderboardUsers;

    [System.Serializable]
    public class StatisLeaderboardUser
    {
        public RectTransform groupInfoLeaderboard;
        public Image imgIconTop3;
        public TextMeshProUGUI txtCurrentRank;
        public Image imgIconUpOrDownRank;
        public RectTransform objectLoadingData;
    }

    public ClockCountDownToTargetDay countDown;
    public TextMeshProUGUI[] txtAmountPrizes;

    [Header("Popup ShowListLB - Rules")]
    public Popup popupShowListLeaderboard;
    public Popup popupLeaderboardRules;

    [Header("Component Your - Top League")]
    public UIScrollViewLBYourLeague uiScrollViewYourLeague;
    public UIScrollViewLBTopLeague uIScrollViewLBTopLeague;

    [Header("Resourses")]
    public Sprite[] sprIconSTTs;
    public Sprite[] sprIconLeaderboardUpOrDowns;

    /// <summary>
    /// Set by OnClickGetListLeaderboard and read by both scroll views when they request data.
    /// </summary>
    public LeaderboardKind leaderboardKindGetList;

    public override void Awake()
    {
        base.Awake();
        // Entry buttons stay locked until that kind's data arrives in OnGotYourLeague.
        for (int i = 0; i < statisLeaderboardUsers.Length; i++)
        {
            statisLeaderboardUsers[i].groupInfoLeaderboard.transform.parent.GetComponent<Button>().interactable = false;
        }
    }

    void Start()
    {
        for (int i = 0; i < txtAmountPrizes.Length; i++)
        {
            // Prize amounts repeat in groups of three: indexes 0, 1, 2 get 100, 75, 50, and index
            // 4 gets 75 again.
            switch (i % 3)
            {
                case 0:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 100);
                    break;
                case 1:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 75);
                    break;
                case 2:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 50);
                    break;
            }
        }

        if (Singleton<FakeLeaderboardHandler>.Instance.IsFirsTimeOpenThisWeek())
        {
            Singleton<FakeLeaderboardHandler>.Instance.CheckYourLeagueReward();
        }

        // Entries 0 and 3 are hidden; the Event entry is then shown only while GameStatistic
        // reports an event.
        statisLeaderboardUsers[0].groupInfoLeaderboard.gameObject.SetActive(false);
        statisLeaderboardUsers[3].groupInfoLeaderboard.gameObject.SetActive(false);
        if (GameStatistic.Instance.IsHasEvent())
        {
            statisLeaderboardUsers[(int)LeaderboardKind.Event].groupInfoLeaderboard.gameObject.SetActive(true);
        }
        else
        {
            statisLeaderboardUsers[(int)LeaderboardKind.Event].groupInfoLeaderboard.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // These subscriptions are paired with removals in OnDisable, so each showing of the popup
        // attaches the handlers once.
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague += OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail += OnGetYourLeagueFail;
        Singleton<FakeLeaderboardHandler>.Instance.OnHasReward += OnHasReward;

        // Bombarding and Protect are requested on every enable; Event only when an event is
        // running, matching which entries Start shows.
        OpenYourLeague(LeaderboardKind.Bombarding);
        OpenYourLeague(LeaderboardKind.Protect);

        if (GameStatistic.Instance.IsHasEvent())
        {
            OpenYourLeague(LeaderboardKind.Event);
        }
    }

    private void OnDisable()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague -= OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail -= OnGetYourLeagueFail;
        Singleton<FakeLeaderboardHandler>.Instance.OnHasReward -= OnHasReward;
    }
    void OnHasReward(List<Tuple<LeaderboardKind, LeaderboardMedal>> listReward)
    {
        Timing.RunCoroutine(_PoolReward(listReward));
    }
    private void OnGotYourLeague(LeaderboardKind lbKind, List<FakeUserLeaderboardInfo> fakeUsers)
    {
        // Hides the loading object and unlocks the entry's button, then draws the rank the handler
        // reports for this kind.
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.gameObject.SetActive(false);
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.parent.GetComponent<Button>().interactable = true;
        RefreshUIStatisLeaderboardUser((int)lbKind, Singleton<FakeLeaderboardHandler>.Instance.GetRankOfUserInLeaderboard(lbKind));
    }
    private void OnGetYourLeagueFail(LeaderboardKind lbKind)
    {
        // A failure re-sends the request straight away, which shows the loading state and locks
        // the button again.
        OpenYourLeague(lbKind);
    }

    public void OpenScrollViewLeaderboard(int index)
    {
        switch (index)
        {
            case 0:
                uiScrollViewYourLeague.gameObject.SetActive(true);
                uIScrollViewLBTopLeague.gameObject.SetActive(false);
                break;
            case 1:
                uiScrollViewYourLeague.gameObject.SetActive(false);
                uIScrollViewLBTopLeague.gameObject.SetActive(true);
                break;
        }
    }

    public void OnClickGetListLeaderboard(int indexLeaderboardKind)
    {
        // The kind must be stored before the popup opens, since the scroll views read it from
        // their OnEnable.
        leaderboardKindGetList = (LeaderboardKind)indexLeaderboardKind;
        ZUIManager.Instance.OpenPopup(popupShowListLeaderboard);
    }

    public void OnClickPopupLeaderboardRules()
    {
        ZUIManager.Instance.OpenPopup(popupLeaderboardRules);
    }

    public void ClosePopup()
    {
        ZUIManager.Instance.Back();
    }

    public override void Open()
    {
        base.Open();
        Singleton<FakeLeaderboardHandler>.Instance.OpenLeaderboard();
        // The countdown targets the handler's end date, read after OpenLeaderboard has run.
        countDown.SetTargetDate(Singleton<FakeLeaderboardHandler>.Instance.GetEndDate());
    }

    public void OpenYourLeague(LeaderboardKind lbKind)
    {
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.gameObject.SetActive(true);
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.parent.GetComponent<Button>().interactable = false;

        Singleton<FakeLeaderboardHandler>.Instance.OpenYourLeague(lbKind);
    }

    IEnumerator<float> _PoolReward(List<Tuple<LeaderboardKind, LeaderboardMedal>> listReward)
    {
        // Waits one frame, then spawns one gem at each rewarded kind's top-3 icon, half a second
        // apart; a null or empty list does nothing.
        if (listReward != null && listReward.Count > 0)
        {
            yield return Timing.WaitForOneFrame;
            for (int i = 0; i < listReward.Count; i++)
            {
                Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, statisLeaderboardUsers[(int)listReward[i].Item1].imgIconTop3.transform.position);
                yield return Timing.WaitForSeconds(0.5f);
            }
        }
    }
    private void RefreshUIStatisLeaderboardUser(int indexUI, Tuple<int, RankMovementState> data)
    {
        this.statisLeaderboardUsers[indexUI].txtCurrentRank.SetText("{0}", data.Item1);

        // Ranks 1 to 3 show the medal from sprIconSTTs at rank minus one, e.g. rank 1 uses entry
        // 0; higher ranks hide it.
        if (data.Item1 < 4)
        {
            statisLeaderboardUsers[indexUI].imgIconTop3.gameObject.SetActive(true);
            statisLeaderboardUsers[indexUI].imgIconTop3.sprite = sprIconSTTs[data.Item1 - 1];
        }
        else
        {
            statisLeaderboardUsers[indexUI].imgIconTop3.gameObject.SetActive(false);
        }
        // Up uses sprite 0, Down sprite 1, and Unchanged hides the arrow.
        switch (data.Item2)
        {
            case RankMovementState.Up:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.gameObject.SetActive(true);
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.sprite = sprIconLeaderboardUpOrDowns[0];
                break;
            case RankMovementState.Down:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.gameObject.SetActive(true);
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.sprite = sprIconLeaderboardUpOrDowns[1];
                break;
            case RankMovementState.Unchanged:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.gameObject.SetActive(false);
                break;
        }
    }
}
