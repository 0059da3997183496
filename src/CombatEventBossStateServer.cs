using System;
using System.Collections.Generic;

/// <summary>
/// The combat event boss on the server.
/// </summary>
[Serializable]
public class CombatEventBossStateServer
{
	public string eventName;
	public int currentCompartment;
	public bool isFistTimeFighting;
	public List<CombatEventEnemyServer> listEnemies;
}
