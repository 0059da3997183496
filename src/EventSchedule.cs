using System;

/// <summary>
/// When a timed event runs (UTC dates from its data file) and the offer sold during it.
/// </summary>
public class EventSchedule
{
	public DateTime startDate;
	public DateTime endDate;
	public OfferKind offer;

	public bool IsOpen
	{
		get
		{
			return DateTime1945.Now.ToUniversalTime() >= startDate;
		}
	}
	public bool IsClosed
	{
		get
		{
			return DateTime1945.Now.ToUniversalTime() >= endDate;
		}
	}
	public bool IsIn
	{
		get
		{
			return IsOpen && !IsClosed;
		}
	}
}
