using System;

/// <summary>
/// One daily quest on the server; id is a QuestName name.
/// </summary>
[Serializable]
public class QuestItemDataServer
{
	public string id;
	public int progress;
}
