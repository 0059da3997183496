using System;

/// <summary>
/// Turns left in a game mode on a day (Windows file time).
/// </summary>
[Serializable]
public class ModeGameTurnNumberRemain
{
	public long currentDate;
	public int numberTurnRemain;
}
