/// <summary>
/// The player's copy of one device (see EquipmentInfo).
/// </summary>
public class DeviceInfo : EquipmentInfo<DeviceKind>
{
}
