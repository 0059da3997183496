/// <summary>
/// The player's copy of one wingman (see EquipmentInfo).
/// </summary>
public class WingmanInfo : EquipmentInfo<WingmanKind>
{
}
