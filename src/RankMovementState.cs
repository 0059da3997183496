/// <summary>
/// Which way a rank moved: unchanged, up or down; Unchanged is the default value 0.
/// </summary>
public enum RankMovementState
{
	Unchanged,
	Up,
	Down,
}
