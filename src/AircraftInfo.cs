/// <summary>
/// The player's copy of one aircraft (see EquipmentInfo).
/// </summary>
public class AircraftInfo : EquipmentInfo<AircraftKind>
{
}
