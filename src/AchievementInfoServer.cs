using System;

/// <summary>
/// Leaderboard medals won (settled and temp) on the server.
/// </summary>
[Serializable]
public class AchievementInfoServer
{
	public int gold;
	public int silver;
	public int bronze;
	public int tempGold;
	public int tempSilver;
	public int tempBronze;
}
