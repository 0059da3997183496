/// <summary>
/// A level's progress: Lock 0, Unlocked 1, Passed 2, in order.
/// </summary>
public enum LevelStateData
{
	Lock,
	Unlocked,
	Passed,
}
