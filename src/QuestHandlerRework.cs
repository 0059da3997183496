using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// Runs the daily quests: a new list from QuestWrapperRework's sheet each day, progress, claims
/// (money, gems, quest points and, during the events, a bell or an event energy) and replaces.
/// Every change rebuilds questReworkServer and saves it; a restart restores it through
/// ClientClassConverter.SetQuest, so each quest is rebuilt from its name.
/// </summary>
public class QuestHandlerRework : Singleton<QuestHandlerRework>
{
    const string SaveKey = "QuestRework";

    public QuestReworkServer questReworkServer;
    public QuestRework QuestRework;

    protected override void Awake()
    {
        base.Awake();
        QuestRework = new QuestRework();
        QuestRework.SetTargetQuestPoint(QuestWrapperRework.TargetQuestPoint);
        if (SaveLoadHandler.Exist(SaveKey))
        {
            ClientClassConverter.SetQuest(SaveLoadHandler.Load<QuestReworkServer>(SaveKey));
        }
        CheckAddNewQuest();
    }

    /// <summary>
    /// On a new day the list is replaced by QuestsPerDay different quests of the sheet.
    /// </summary>
    public void CheckAddNewQuest()
    {
        if (QuestRework.lastUpdateNewQuest.Date >= DateTime1945.Now.Date)
        {
            return;
        }

        QuestRework.listQuest = new List<QuestItemData>();
        for (int i = 0; i < QuestWrapperRework.QuestsPerDay; i++)
        {
            QuestRework.listQuest.Add(NewQuestNotInList());
        }
        QuestRework.lastUpdateNewQuest = DateTime1945.Now;
        SetDataForServer();
    }

    /// <summary>
    /// Advances every quest of that name by amount.
    /// </summary>
    public void DoTheQuest(QuestName name, int amount)
    {
        foreach (QuestItemData quest in QuestRework.listQuest.Where(quest => quest.id == name))
        {
            quest.questProgess += amount;
        }
        SetDataForServer();
    }

    /// <summary>
    /// Grants the quest's money and gems, adds its quest points towards the chest, gives a bell
    /// during the Xmas event and an event energy during the combat event, and removes the quest.
    /// </summary>
    public void ClaimReward(int index)
    {
        QuestItemData quest = QuestRework.listQuest[index];
        GameUnitWrapper.Instance.AddMoney(quest.ListReward[0].amount);
        GameUnitWrapper.Instance.AddGem(quest.ListReward[1].amount);
        QuestRework.SetQuestPointProgess(QuestRework.QuestPointProgess + quest.QuestPoint);

        if (XmasEventManager.Instance.IsInEvent())
        {
            XmasEventManager.Instance.SetBell(XmasEventManager.Instance.NumberOfBell + 1);
            XmasEventManager.Instance.SaveNumberOfBell();
        }
        if (CombatEventManager.Instance.IsInEvent())
        {
            CombatEventManager.Instance.numberOfEventEnergy++;
            CombatEventManager.Instance.SaveNumberOfEnergy();
        }

        QuestRework.listQuest.RemoveAt(index);
        SetDataForServer();
    }

    /// <summary>
    /// Replaces left today: the count restarts on the first replace of a new day.
    /// </summary>
    public int ReplaceTimeLeft()
    {
        bool replacedToday = QuestRework.lastTimeReplaceQuest.Date == DateTime1945.Now.Date;
        return QuestWrapperRework.ReplacesPerDay - (replacedToday ? QuestRework.numberOfReplaceTime : 0);
    }

    /// <summary>
    /// Swaps the quest for one not in the list, while a replace is left today.
    /// </summary>
    public void ReplaceQuest(int index)
    {
        int left = ReplaceTimeLeft();
        if (left <= 0)
        {
            return;
        }

        QuestRework.numberOfReplaceTime = QuestWrapperRework.ReplacesPerDay - left + 1;
        QuestRework.lastTimeReplaceQuest = DateTime1945.Now;
        QuestRework.listQuest[index] = NewQuestNotInList();
        SetDataForServer();
    }

    /// <summary>
    /// Rebuilds questReworkServer from the quests and saves it.
    /// </summary>
    public void SetDataForServer()
    {
        questReworkServer = new QuestReworkServer
        {
            chestKind = QuestRework.chestRewardKind.ToString(),
            lastTimeReplaceQuest = QuestRework.lastTimeReplaceQuest.ToFileTime(),
            lastUpdateNewQuest = QuestRework.lastUpdateNewQuest.ToFileTime(),
            numberOfReplaceTime = QuestRework.numberOfReplaceTime,
            targetPoint = QuestRework.TargetQuestPoint,
            pointProgess = QuestRework.QuestPointProgess,
            listQuest = QuestRework.listQuest
                .Select(quest => new QuestItemDataServer { id = quest.id.ToString(), progress = quest.questProgess })
                .ToList()
        };
        SaveLoadHandler.Save(SaveKey, questReworkServer);
    }

    QuestItemData NewQuestNotInList()
    {
        QuestName[] names = QuestWrapperRework.QuestNames
            .Where(name => QuestRework.listQuest.All(quest => quest.id != name))
            .ToArray();
        return QuestWrapperRework.GetNewQuestItemData(names[Random.Range(0, names.Length)]);
    }
}
