using System;
using MoreMountains.Tools;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Turns left today in a game mode. Each new day starts with PlayerDefaults' turnsPerDay. Saved
/// under the manager's class name.
/// </summary>
public class TurnPerDayManager<T> : Singleton<T> where T : Component
{
	public void SetTurnRemain(DateTime date, int number)
	{
		SaveLoadHandler.Save(typeof(T).Name, new ModeGameTurnNumberRemain { currentDate = date.Date.ToFileTime(), numberTurnRemain = number });
	}

	public int GetTurnRemain()
	{
		ModeGameTurnNumberRemain saved = SaveLoadHandler.Load<ModeGameTurnNumberRemain>(typeof(T).Name);
		if (saved != null && DateTime.FromFileTime(saved.currentDate).Date == DateTime1945.Now.Date)
		{
			return saved.numberTurnRemain;
		}
		return (int)JObject.Parse(Resources.Load<TextAsset>("PlayerDefaults").text)["turnsPerDay"];
	}
}
