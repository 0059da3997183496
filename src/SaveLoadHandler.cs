using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Saves game records as JSON strings in PlayerPrefs, one key per record.
/// </summary>
public static class SaveLoadHandler
{
	public static bool Exist(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void Save<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
	}

	/// <summary>
	/// The saved record, or default when the key was never saved.
	/// </summary>
	public static T Load<T>(string key)
	{
		return Exist(key) ? JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key)) : default(T);
	}
}
