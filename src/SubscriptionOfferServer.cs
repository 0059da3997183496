using System;

/// <summary>
/// A subscription on the server; id is an OfferKind name, dates are Windows file times.
/// </summary>
[Serializable]
public class SubscriptionOfferServer
{
	public string key;
	public string id;
	public long endDate;
	public long freeEmergencyDate;
	public long plusAdvancedTechDate;
	public long plusGemDate;
}
