/// <summary>
/// Turns left today in the Bombarding mode.
/// </summary>
public class BombardingLevelManager : TurnPerDayManager<BombardingLevelManager>
{
}
