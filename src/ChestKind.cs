/// <summary>
/// Three chest kinds, numbered 0 to 2 in the order listed.
/// </summary>
public enum ChestKind
{
	Silver,
	Gold,
	Diamond,
}
