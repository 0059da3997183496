using System;

/// <summary>
/// One campaign level on the server; state is a LevelStateData name.
/// </summary>
[Serializable]
public class CampainLevelServer
{
	public int number;
	public int star;
	public string state;
}
