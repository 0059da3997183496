using System;
using System.Collections.Generic;

/// <summary>
/// Daily quests on the server; chestKind is a ChestKind name, dates are Windows file times.
/// </summary>
[Serializable]
public class QuestReworkServer
{
	public string chestKind;
	public long lastTimeReplaceQuest;
	public long lastUpdateNewQuest;
	public int numberOfReplaceTime;
	public int targetPoint;
	public int pointProgess;
	public List<QuestItemDataServer> listQuest;
}
