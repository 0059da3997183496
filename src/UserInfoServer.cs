using System;

/// <summary>
/// The pilot's profile as the server keeps it.
/// </summary>
[Serializable]
public class UserInfoServer
{
	public int pilotRank;
	public int honorPoint;
	public int idAvatar;
}
