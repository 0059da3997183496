/// <summary>
/// Whether an enemy is still in play or has been killed.
/// </summary>
public enum EnemyStates
{
	Alive,
	Dead,
}
