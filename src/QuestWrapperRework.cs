using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The daily quest sheet (Resources/QuestWrapperRework): every quest's target and rewards, how many
/// quests a day brings, how many replaces a day allows and the quest points the chest needs.
/// </summary>
public static class QuestWrapperRework
{
    class Sheet
    {
        public int questsPerDay;
        public int replacesPerDay;
        public int targetQuestPoint;
        public List<QuestItemData> quests;
    }

    static Sheet sheet;
    static Sheet Data
    {
        get
        {
            if (sheet == null)
            {
                sheet = JsonConvert.DeserializeObject<Sheet>(Resources.Load<TextAsset>("QuestWrapperRework").text);
            }
            return sheet;
        }
    }

    public static int QuestsPerDay
    {
        get
        {
            return Data.questsPerDay;
        }
    }
    public static int ReplacesPerDay
    {
        get
        {
            return Data.replacesPerDay;
        }
    }
    public static int TargetQuestPoint
    {
        get
        {
            return Data.targetQuestPoint;
        }
    }
    public static IEnumerable<QuestName> QuestNames
    {
        get
        {
            return Data.quests.Select(quest => quest.id);
        }
    }

    /// <summary>
    /// A fresh copy of the sheet's quest, progress 0.
    /// </summary>
    public static QuestItemData GetNewQuestItemData(QuestName id)
    {
        return JsonConvert.DeserializeObject<QuestItemData>(JsonConvert.SerializeObject(Data.quests.Find(quest => quest.id == id)));
    }
}
