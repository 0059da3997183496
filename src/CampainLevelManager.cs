using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;

/// <summary>
/// The campaign's levels and chapters, each saved on its own. Levels are numbered from 0 across the
/// chapters, so chapter 1 starts at level 10. A new player has level 0 and chapter 0 Unlocked, the
/// rest Lock.
/// </summary>
public class CampainLevelManager : Singleton<CampainLevelManager>
{
    public const int NumberOfChapter = 3;
    public const int NumberOfLevelInChapter = 10;

    /// <summary>
    /// Raised by ChooseDifficult with the current level and its rewards at that difficulty.
    /// </summary>
    public static event Action<CampainLevel, LevelRewardInfo> OnChooseDifficult;

    /// <summary>
    /// Raised by CheckCanPlayLevel with the reason, "NotEnoughEnergy".
    /// </summary>
    public static event Action<string> OnPlayGameFailed;

    public List<CampainLevel> totalNormalLevel;
    public List<CampainChapter> totalChapter;
    public List<CampainLevelServer> listCampainLevelServer;
    public List<CampainChapterServer> listCampainChapterServer;

    /// <summary>
    /// The level the play popup shows, zero-based across the chapters.
    /// </summary>
    public int CurrentLevel;

    public DifficultKind CurrentDifficult;

    /// <summary>
    /// The chapter centred on the map.
    /// </summary>
    public int CurrentChapter;

    /// <summary>
    /// Number of the furthest level that is not Lock.
    /// </summary>
    public int HighestLevel
    {
        get
        {
            return totalNormalLevel.FindLastIndex(level => level.state != LevelStateData.Lock);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        totalNormalLevel = new List<CampainLevel>();
        for (int i = 0; i < NumberOfChapter * NumberOfLevelInChapter; i++)
        {
            totalNormalLevel.Add(SaveLoadHandler.Exist(LevelKey(LevelKind.CampainNormal, i))
                ? SaveLoadHandler.Load<CampainLevel>(LevelKey(LevelKind.CampainNormal, i))
                : new CampainLevel { number = i, state = i == 0 ? LevelStateData.Unlocked : LevelStateData.Lock });
        }

        totalChapter = new List<CampainChapter>();
        for (int i = 0; i < NumberOfChapter; i++)
        {
            var chapter = SaveLoadHandler.Exist(ChapterKey(i))
                ? SaveLoadHandler.Load<CampainChapter>(ChapterKey(i))
                : new CampainChapter { state = i == 0 ? LevelStateData.Unlocked : LevelStateData.Lock };
            chapter.listLevelInChapter = totalNormalLevel.GetRange(i * NumberOfLevelInChapter, NumberOfLevelInChapter);
            totalChapter.Add(chapter);
        }
    }

    static string LevelKey(LevelKind kind, int index)
    {
        return "CampainLevel_" + kind + "_" + index;
    }

    static string ChapterKey(int index)
    {
        return "CampainChapter_" + index;
    }

    public void SaveLevel(LevelKind kind, int index)
    {
        SaveLoadHandler.Save(LevelKey(kind, index), totalNormalLevel[index]);
    }

    public void SaveCampainChapter(int index)
    {
        SaveLoadHandler.Save(ChapterKey(index), totalChapter[index]);
        SetDataForServer();
    }

    /// <summary>
    /// The level after a Passed one is Unlocked if it was Lock.
    /// </summary>
    public void CheckUnlockLevel()
    {
        for (int i = 0; i + 1 < totalNormalLevel.Count; i++)
        {
            if (totalNormalLevel[i].state == LevelStateData.Passed && totalNormalLevel[i + 1].state == LevelStateData.Lock)
            {
                totalNormalLevel[i + 1].SetState(LevelStateData.Unlocked);
                SaveLevel(LevelKind.CampainNormal, i + 1);
            }
        }
    }

    public void SetDataForServer()
    {
        listCampainLevelServer = totalNormalLevel.Select(level => new CampainLevelServer
            { number = level.number, star = level.numberOfStar, state = level.state.ToString() }).ToList();
        listCampainChapterServer = totalChapter.Select(chapter => new CampainChapterServer
            { state = chapter.state.ToString(), numberOfBoxOpened = chapter.numberOfBoxOpened }).ToList();
    }

    public CampainChapter GetCampainChapter(int index)
    {
        return totalChapter[index];
    }

    public void SetChapter(int index)
    {
        CurrentChapter = index;
    }

    /// <summary>
    /// Makes the level current and re-chooses the current difficulty, so the play popup's parts
    /// fill for it.
    /// </summary>
    public void OpenLevel(int levelInChapter, int chapter)
    {
        CurrentLevel = chapter * NumberOfLevelInChapter + levelInChapter;
        ChooseDifficult(CurrentDifficult);
    }

    public void ChooseDifficult(DifficultKind difficult)
    {
        CurrentDifficult = difficult;
        var levelInfo = GetLevelInfo(CurrentLevel, difficult);
        if (OnChooseDifficult != null)
        {
            OnChooseDifficult(levelInfo.Item1, levelInfo.Item2);
        }
    }

    public Tuple<CampainLevel, LevelRewardInfo> GetLevelInfo(int level, DifficultKind difficult)
    {
        return Tuple.Create(totalNormalLevel[level], LevelRewardInfo.Get(level, difficult));
    }

    /// <summary>
    /// True when the player has the energy the level costs at that difficulty; otherwise raises
    /// OnPlayGameFailed("NotEnoughEnergy") and returns false. Nothing is spent here.
    /// </summary>
    public bool CheckCanPlayLevel(int level, DifficultKind difficult)
    {
        var energyInfo = EnergyInfoSheet.Get(level + 1);
        int energyUse = difficult == DifficultKind.Easy ? energyInfo.numberUse_Easy
            : difficult == DifficultKind.Medium ? energyInfo.numberUse_Medium
            : energyInfo.numberUse_Hard;
        if (GameUnitWrapper.Instance.Energy >= energyUse)
        {
            return true;
        }

        if (OnPlayGameFailed != null)
        {
            OnPlayGameFailed("NotEnoughEnergy");
        }
        return false;
    }

    /// <summary>
    /// A difficulty's reward is claimed once it is passed: Easy with 1 star, Hard with 3.
    /// </summary>
    public bool IsRewardClaimed(DifficultKind difficult, int level)
    {
        return totalNormalLevel[level].numberOfStar > (int) difficult;
    }
}
