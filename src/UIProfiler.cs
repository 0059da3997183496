/*
 * Fills the profile popup's avatar, rank icon and name, taking each from the player's saved
 * UserInfo when isProfilePlayer is set and from fakeUserData otherwise, so fakeUserData is only
 * read for a rival.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pilot profile popup: a league rival's, or the player's own when isProfilePlayer is set.
/// </summary>
public class UIProfiler : Popup
{
    public Image imgAvatar;
    public Image imgRankPilot;
    public Text txtName;

    [HideInInspector] public bool isProfilePlayer;
    [HideInInspector] public FakeUserLeaderboardInfo fakeUserData;

    public void UpdateUIProfiler()
    {
        ResourceChapter resources = PersistentHumbleSingleton<ResourceChapter>.Instance;
        UserInfo user = Singleton<UserInfoHandler>.Instance.UserInfo;
        // Avatar and rank numbers index the sprite arrays directly, so each must lie within its
        // array's bounds.
        imgAvatar.sprite = resources.spriteAvatarPilots[isProfilePlayer ? user.idAvatar : fakeUserData.avatarIndex];
        imgRankPilot.sprite = resources.sprIconRankUnlockAircraft[isProfilePlayer ? user.pilotRank : fakeUserData.pilotRank];
        txtName.text = isProfilePlayer ? user.name : fakeUserData.name;
    }
}
