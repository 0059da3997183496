using System;

/// <summary>
/// Golden module counts sent to and from the server.
/// </summary>
[Serializable]
public class GoldenModule
{
	public int aircraft;
	public int wingman;
	public int device;
}
