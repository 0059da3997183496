/// <summary>
/// Turns left today in the Protection mode.
/// </summary>
public class ProtectionLevelManager : TurnPerDayManager<ProtectionLevelManager>
{
}
