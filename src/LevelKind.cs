/// <summary>
/// Kinds of level; the normal campaign is the only member, with value 0.
/// </summary>
public enum LevelKind
{
	CampainNormal,
}
