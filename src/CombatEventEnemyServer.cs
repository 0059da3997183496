using System;

/// <summary>
/// One enemy of the combat event boss on the server; state is an EnemyStates name.
/// </summary>
[Serializable]
public class CombatEventEnemyServer
{
	public int id;
	public int currentHp;
	public bool isCollectReward;
	public string state;
}
