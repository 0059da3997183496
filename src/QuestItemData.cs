using System;
using System.Collections.Generic;

/// <summary>
/// One daily quest: progress towards its target, the quest points it adds to the chest bar and its
/// rewards (ListReward[0] money, [1] gems). Built from the quest sheet by QuestWrapperRework.
/// </summary>
[Serializable]
public class QuestItemData
{
    [Serializable]
    public class Reward
    {
        public int amount;
    }

    public QuestName id;
    public int questProgess;
    public int TargetQuestAmount;
    public int QuestPoint;
    public List<Reward> ListReward;

    public bool IsCompleteQuest()
    {
        return questProgess >= TargetQuestAmount;
    }
}
