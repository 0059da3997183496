/// <summary>
/// The kinds of currency and item the game counts.
/// </summary>
public enum GameUnit
{
	Money,
	Gem,
	Energy,
	HonorPoint,
	ModuleAircraft,
	ModuleWingman,
	ModuleDevice,
	Boost,
}
