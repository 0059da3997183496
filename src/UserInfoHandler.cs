using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the pilot's profile (a new player's comes from PlayerDefaults) and
/// the daily reward progress kept for the server.
/// </summary>
public class UserInfoHandler : Singleton<UserInfoHandler>
{
	UserInfo userInfo;

	public UserInfo UserInfo
	{
		get
		{
			if (userInfo == null)
			{
				userInfo = SaveLoadHandler.Exist(UserInfo.SaveKey)
					? SaveLoadHandler.Load<UserInfo>(UserInfo.SaveKey)
					: JsonConvert.DeserializeObject<UserInfo>(Resources.Load<TextAsset>("PlayerDefaults").text);
			}
			return userInfo;
		}
	}

	/// <summary>
	/// The DailyRewardDate saved under "DailyRewardDate" in its server form; null while none is saved.
	/// </summary>
	public DailyRewardDateServer dailyRewardServer
	{
		get
		{
			DailyRewardDate date = SaveLoadHandler.Load<DailyRewardDate>("DailyRewardDate");
			if (date == null)
			{
				return null;
			}
			return new DailyRewardDateServer
			{
				currentDate = date.currentDate,
				month = date.month,
				lastDateTime = date.lastDateTime.ToFileTime()
			};
		}
	}
}
