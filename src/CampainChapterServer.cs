using System;

/// <summary>
/// One campaign chapter on the server; state is a LevelStateData name.
/// </summary>
[Serializable]
public class CampainChapterServer
{
	public string state;
	public int numberOfBoxOpened;
}
