/// <summary>
/// OfferPackage looks up sheet rows and save keys by these names.
/// </summary>
public enum OfferKind
{
	StarterPack,
	PremiumStatus,
	FiveStarOffer_1,
	FiveStarOffer_2,
	FiveStarOffer_3,
	FiveStarOffer_4,
	EventMerryChristmas,
	EventHoliFestival,
	SupplyPack_1,
	SupplyPack_2,
	SupplyPack_3,
}
