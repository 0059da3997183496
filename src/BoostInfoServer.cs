using System;

/// <summary>
/// One booster on the server; id is a BoosterKind name.
/// </summary>
[Serializable]
public class BoostInfoServer
{
	public string id;
	public int numberOfBoost;
	public int value;
}
