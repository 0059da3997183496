/// <summary>
/// None, or which equipment kind to try: aircraft, wingman or device.
/// </summary>
public enum TryEquipment
{
	None,
	TryAircraft,
	TryWingman,
	TryDevice,
}
