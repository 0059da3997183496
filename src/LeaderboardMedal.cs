/// <summary>
/// Medal ranks from first to third, numbered 0 to 2 in order.
/// </summary>
public enum LeaderboardMedal
{
	Gold,
	Silver,
	Bronze,
}
