using System;

/// <summary>
/// A subscription, saved under its key: the offer it came from, when it ends, and the last days
/// its perks (free emergency, extra advanced tech, extra gems) were taken.
/// </summary>
[Serializable]
public class SubscriptionOffer
{
    public string key;
    public OfferKind id;
    public DateTime endDate;
    public DateTime freeEmergencyDate;
    public DateTime plusAdvancedTechDate;
    public DateTime plusGemDate;

    public void SetEndDate(DateTime date)
    {
        endDate = date;
    }
}
