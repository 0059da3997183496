/// <summary>
/// Device kinds matched to DeviceSheet rows; each number is the kind's server id.
/// </summary>
public enum DeviceKind
{
	B52,
	A10Warthog,
	AC130Spectre,
}
