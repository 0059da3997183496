/*
 * Keeps the pilot's name, rank, honor points and avatar in private fields serialized under their
 * JSON names, behind public properties that JsonIgnore leaves out; every setter and ChangeUserName
 * write the whole object back at once.
 */
using System;
using Newtonsoft.Json;

/// <summary>
/// The pilot's profile. Each change is saved at once under "UserInfo".
/// </summary>
[Serializable]
public class UserInfo
{
	public const string SaveKey = "UserInfo";

	[JsonProperty("userName")] string name_;
	[JsonProperty("pilotRank")] int pilotRank_;
	[JsonProperty("honorPoint")] int honorPoint_;
	[JsonProperty("idAvatar")] int idAvatar_;

	[JsonIgnore] public string name
	{
		get
		{
			return name_;
		}
	}
	[JsonIgnore] public int pilotRank
	{
		get
		{
			return pilotRank_;
		}
		set
		{
			pilotRank_ = value;
			Save();
		}
	}
	[JsonIgnore] public int honorPoint
	{
		get
		{
			return honorPoint_;
		}
		set
		{
			honorPoint_ = value;
			Save();
		}
	}
	[JsonIgnore] public int idAvatar
	{
		get
		{
			return idAvatar_;
		}
		set
		{
			idAvatar_ = value;
			Save();
		}
	}

	/// <summary>
	/// The name property has no setter, so a rename goes through here.
	/// </summary>
	public void ChangeUserName(string newName)
	{
		name_ = newName;
		Save();
	}

	void Save()
	{
		SaveLoadHandler.Save(SaveKey, this);
	}
}
