using System;
using System.Collections.Generic;

/// <summary>
/// The player's daily quests: today's list, the chest and the quest points gathered towards it, when
/// the list was last renewed, and the replaces done on the day of the last replace.
/// </summary>
public class QuestRework
{
    public List<QuestItemData> listQuest = new List<QuestItemData>();
    public ChestKind chestRewardKind;
    /// <summary>
    /// File time 0 (1601) stands for never, so a new player gets quests at once.
    /// </summary>
    public DateTime lastTimeReplaceQuest = DateTime.FromFileTime(0);
    public DateTime lastUpdateNewQuest = DateTime.FromFileTime(0);
    public int numberOfReplaceTime;

    public int TargetQuestPoint;
    public int QuestPointProgess;

    public void SetTargetQuestPoint(int point)
    {
        TargetQuestPoint = point;
    }

    public void SetQuestPointProgess(int point)
    {
        QuestPointProgess = point;
    }
}
