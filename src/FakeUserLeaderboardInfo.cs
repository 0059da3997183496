/// <summary>
/// One row of a league: a made-up rival or the player, with the rank they hold and how it moved
/// since last week.
/// </summary>
public class FakeUserLeaderboardInfo
{
    public string name;
    public int avatarIndex;
    public int pilotRank;
    public int score;
    public int leaderboardRank;
    public bool isUser;
    public RankMovementState rankState;
    public int offset;
}
