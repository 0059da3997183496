using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// One chapter of the campaign map: its state, the boxes opened on it and its levels.
/// </summary>
[Serializable]
public class CampainChapter
{
    public LevelStateData state;
    public int numberOfBoxOpened;

    /// <summary>
    /// The chapter's levels, the same objects as CampainLevelManager.totalNormalLevel; each level
    /// is saved on its own, so the chapter's save leaves them out.
    /// </summary>
    [JsonIgnore]
    public List<CampainLevel> listLevelInChapter = new List<CampainLevel>();

    /// <summary>
    /// Levels that are Unlocked or Passed. They come first, so with 3 the levels 0 to 2 are open.
    /// </summary>
    public int NumberOfUnlockedLevel()
    {
        return listLevelInChapter.Count(level => level.state != LevelStateData.Lock);
    }

    public void SetState(LevelStateData value)
    {
        state = value;
    }

    public void SetNumberOfBoxOpened(int value)
    {
        numberOfBoxOpened = value;
    }
}
