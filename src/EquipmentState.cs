/// <summary>
/// Locking until the pilot's rank allows, then Unlocked; crafting sets Bought; names go to the
/// server.
/// </summary>
public enum EquipmentState
{
	Locking,
	Unlocked,
	Bought,
}
