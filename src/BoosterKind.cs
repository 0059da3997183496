/// <summary>
/// The four boosters; each name keys its save and its server id.
/// </summary>
public enum BoosterKind
{
	RefinedAmmo,
	RefinedGun,
	SystemOverclocking,
	BackUpFuel,
}
