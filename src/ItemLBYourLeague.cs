/*
 * Draws one row of the player's own league list from the FakeUserLeaderboardInfo at this row's
 * data index in UIScrollViewLBYourLeague, with the same layout rules as the top-league row. Init
 * has to set the manager before SetItemData, and the entry kept there is what OpenProfiler passes
 * on.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemLBYourLeague : ScrollLoopItem
{
    public GameObject objectBGIsUser;

    //STT
    public TextMeshProUGUI txtSTT;
    public Image iconSTT;

    //Pilot & Elitism
    public Image iconAvatar;
    public Image iconRankPilot;
    public Text txtNamePilot;

    public TextMeshProUGUI txtCurrentLeaderboardPilot;

    public TextMeshProUGUI txtOffsetLeaderboard;
    public Image iconLeaderboardUpOrDown;
    UIScrollViewLBYourLeague scrollView;

    FakeUserLeaderboardInfo fakeUserData;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        // The manager must be a UIScrollViewLBYourLeague, since SetItemData reads its
        // dataFakeUsers and uiLeaderboard through this field.
        scrollView = input as UIScrollViewLBYourLeague;
    }
    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);
        fakeUserData = scrollView.dataFakeUsers[mItemDataIndex];

        // Medal sprites cover ranks 1 to 3 via index rank minus one (rank 3 uses entry 2); rank 4
        // and below show digits. Each branch turns one object on and the other off, so a row given
        // new data shows nothing stale.
        if (fakeUserData.leaderboardRank < 4)
        {
            txtSTT.gameObject.SetActive(false);
            iconSTT.gameObject.SetActive(true);
            iconSTT.sprite = scrollView.uiLeaderboard.sprIconSTTs[fakeUserData.leaderboardRank - 1];
            iconSTT.SetNativeSize();
            // Native sprite size times three, e.g. 20x30 becomes 60x90.
            iconSTT.rectTransform.sizeDelta *= 3;
        }
        else
        {
            txtSTT.gameObject.SetActive(true);
            iconSTT.gameObject.SetActive(false);
            txtSTT.SetText("{0}", fakeUserData.leaderboardRank);
        }

        iconAvatar.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[fakeUserData.avatarIndex];
        iconAvatar.SetNativeSize();
        // Avatar and pilot rank icons use 1.5 times their native size, e.g. 40x40 becomes 60x60.
        iconAvatar.rectTransform.sizeDelta *= 1.5f;

        iconRankPilot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[fakeUserData.pilotRank];
        iconRankPilot.SetNativeSize();
        iconRankPilot.rectTransform.sizeDelta *= 1.5f;

        txtNamePilot.text = fakeUserData.name;
        // Caps the displayed score: 1000000 shows as 999999+.
        txtCurrentLeaderboardPilot.SetText((fakeUserData.score > 999999) ? "999999+" : fakeUserData.score.ToString());

        if (fakeUserData.isUser)
        {
            objectBGIsUser.SetActive(true);
        }
        else
        {
            objectBGIsUser.SetActive(false);
        }

        // Movement picks arrow sprite 0 or 1 and a green or red offset; Unchanged hides the arrow
        // and empties the offset text.
        switch (fakeUserData.rankState)
        {
            case RankMovementState.Up:
                iconLeaderboardUpOrDown.sprite = scrollView.uiLeaderboard.sprIconLeaderboardUpOrDowns[0];
                iconLeaderboardUpOrDown.gameObject.SetActive(true);
                txtOffsetLeaderboard.SetText("<color=#82B441>{0}</color>", fakeUserData.offset);
                break;
            case RankMovementState.Down:
                iconLeaderboardUpOrDown.sprite = scrollView.uiLeaderboard.sprIconLeaderboardUpOrDowns[1];
                iconLeaderboardUpOrDown.gameObject.SetActive(true);
                txtOffsetLeaderboard.SetText("<color=#CC461F>{0}</color>", fakeUserData.offset);
                break;
            case RankMovementState.Unchanged:
                iconLeaderboardUpOrDown.gameObject.SetActive(false);
                txtOffsetLeaderboard.SetText(string.Empty);
                break;
        }
    }

    public void OpenProfiler()
    {
        // The profiler component is read from CurActivePopup, so OpenPopup has to come first. Only
        // rows for other users hand over their entry; the player's own row uses the player
        // profile.
        ZUIManager.Instance.OpenPopup("UI-Profiler");
        UIProfiler profiler = ZUIManager.Instance.CurActivePopup.GetComponent<UIProfiler>();
        if (fakeUserData.isUser)
        {
            profiler.isProfilePlayer = true;
            profiler.UpdateUIProfiler();
        }
        else
        {
            profiler.isProfilePlayer = false;
            profiler.fakeUserData = fakeUserData;
            profiler.UpdateUIProfiler();
        }
    }
}
