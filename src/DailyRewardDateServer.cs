using System;

/// <summary>
/// Daily reward progress on the server; lastDateTime is a Windows file time.
/// </summary>
[Serializable]
public class DailyRewardDateServer
{
	public int currentDate;
	public int month;
	public long lastDateTime;
}
