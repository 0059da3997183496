using System;

/// <summary>
/// Daily reward progress: the reward day reached, its month and when it was last claimed.
/// Saved under "DailyRewardDate".
/// </summary>
[Serializable]
public class DailyRewardDate
{
	public int currentDate;
	public int month;
	public DateTime lastDateTime;
}
