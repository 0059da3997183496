using System;

/// <summary>
/// The device the game runs on.
/// </summary>
[Serializable]
public class MobileDeviceInfo
{
	public string platform;
	public string os;
	public string deviceName;
}
