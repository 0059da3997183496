/// <summary>
/// Level difficulty; lowercased for analytics, and each has its own energy cost.
/// </summary>
public enum DifficultKind
{
	Easy,
	Medium,
	Hard,
}
