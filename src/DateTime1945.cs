using System;

/// <summary>
/// The game's clock. Every day check in the menus reads it.
/// </summary>
public static class DateTime1945
{
	public static DateTime Now
	{
		get
		{
			return DateTime.Now;
		}
	}
}
