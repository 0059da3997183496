using System;

/// <summary>
/// A day (Windows file time) and the bells (or event energy) got that day.
/// </summary>
[Serializable]
public class XmasBellGetInfoServer
{
	public long currentDate;
	public int bell;
}
