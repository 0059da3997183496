/// <summary>
/// Leaderboard modes numbered 1, 2 and 4; no member has value 0.
/// </summary>
public enum LeaderboardKind
{
	Bombarding = 1,
	Protect = 2,
	Event = 4,
}
