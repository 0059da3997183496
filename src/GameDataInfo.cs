/// <summary>
/// Names the game's values the way the analytics events want them.
/// </summary>
public static class GameDataInfo
{
    /// <summary>
    /// "easy", "medium" or "hard".
    /// </summary>
    public static string ConvertToFireBaseDifficult(DifficultKind difficult)
    {
        return difficult.ToString().ToLowerInvariant();
    }
}
