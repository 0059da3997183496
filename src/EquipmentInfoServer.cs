using System;

/// <summary>
/// One aircraft, wingman or device on the server; id is the kind's number, state an EquipmentState name.
/// </summary>
[Serializable]
public class EquipmentInfoServer
{
	public int id;
	public int rank;
	public int subRank;
	public string state;
	public int moduleNumber;
	public int craftNumber;
}
