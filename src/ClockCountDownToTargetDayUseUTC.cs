using System;

/// <summary>
/// A ClockCountDownToTargetDay whose target date is in UTC.
/// </summary>
public class ClockCountDownToTargetDayUseUTC : ClockCountDownToTargetDay
{
    protected override DateTime Now
    {
        get
        {
            return DateTime1945.Now.ToUniversalTime();
        }
    }
}
