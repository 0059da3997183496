/// <summary>
/// Selling until OfferPackage.Buy's store payment completes, then Bought.
/// </summary>
public enum OfferPackageState
{
	Selling,
	Bought,
}
