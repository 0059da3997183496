using System;

/// <summary>
/// One squad slot on the server; holdings are kind numbers.
/// </summary>
[Serializable]
public class SlotInfoServer
{
	public bool isUnlocked;
	public int aircraftHoldingByInt;
	public int wingmanHoldingByInt;
	public int deviceHoldingByInt;
}
