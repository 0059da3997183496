using System;

/// <summary>
/// One campaign level. number is its zero-based place across all chapters. Passing a difficulty
/// earns a star, Easy first, so the stars tell which difficulties are open and which rewards are
/// claimed.
/// </summary>
[Serializable]
public class CampainLevel
{
    public int number;
    public int numberOfStar;
    public LevelStateData state;

    /// <summary>
    /// The hardest difficulty open: one past the stars earned, Hard at most. With 0 stars only
    /// Easy is open; with 1, Medium; with 2 or 3, Hard.
    /// </summary>
    public DifficultKind HighestDifficult()
    {
        return (DifficultKind) Math.Min(numberOfStar, (int) DifficultKind.Hard);
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    public void SetNumberOfStar(int value)
    {
        numberOfStar = value;
    }

    public void SetState(LevelStateData value)
    {
        state = value;
    }
}
