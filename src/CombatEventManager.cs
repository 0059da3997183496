using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The combat (boss) event: its dates, offer and boss enemies from the CombatEvent data file, the
/// boss state, the event energy held and got per day, and the datum point rewards.
/// </summary>
public class CombatEventManager : Singleton<CombatEventManager>
{
	class CombatEventData : EventSchedule
	{
		public string eventName;
		public List<EnemyData> enemies;
	}

	class EnemyData
	{
		public int id;
		public int maxHp;
	}

	[Serializable]
	public class Enemy
	{
		public int id;
		public int currentHp;
		public bool isCollectReward;
		public EnemyStates state;
	}

	[Serializable]
	public class CombatEventBossState
	{
		public string eventName;
		public int currentCompartment;
		public bool isFistTimeFighting;
		public List<Enemy> listEnemies;
	}

	[Serializable]
	public class EnergyGotPerDay
	{
		public DateTime currentDate;
		public int numberOfEventEnergyGotCurrentDay;
	}

	CombatEventData data;
	int datumPointGot;

	public int numberOfEventEnergy;
	public CombatEventBossStateServer combatEventBossStateServer;
	public CombatEventBossState CombatEventBoss;
	public EnergyGotPerDay EventEnergyGotPerDay;
	public int NumberOfEventEnergy
	{
		get
		{
			return numberOfEventEnergy;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		data = JsonConvert.DeserializeObject<CombatEventData>(Resources.Load<TextAsset>("CombatEvent").text);
		// A new player meets the boss with every enemy at full hp.
		CombatEventBoss = SaveLoadHandler.Load<CombatEventBossState>("CombatEventBoss") ?? new CombatEventBossState
		{
			eventName = data.eventName,
			isFistTimeFighting = true,
			listEnemies = data.enemies.Select(e => new Enemy { id = e.id, currentHp = e.maxHp, state = EnemyStates.Alive }).ToList()
		};
		EventEnergyGotPerDay = SaveLoadHandler.Load<EnergyGotPerDay>("EventEnergyGotPerDay") ?? new EnergyGotPerDay { currentDate = DateTime1945.Now.Date };
		numberOfEventEnergy = SaveLoadHandler.Load<int>("NumberOfEventEnergy");
		datumPointGot = SaveLoadHandler.Load<int>("CombatDatumPoint");
	}

	public bool IsInEvent()
	{
		return data.IsIn;
	}

	/// <summary>
	/// The event's offer while the event runs, else null.
	/// </summary>
	public OfferKind? GetOffer()
	{
		return IsInEvent() ? data.offer : (OfferKind?)null;
	}

	public void SaveNumberOfEnergy()
	{
		SaveLoadHandler.Save("NumberOfEventEnergy", numberOfEventEnergy);
	}

	public void SetDatumPointGot(int datum)
	{
		datumPointGot = datum;
		SaveLoadHandler.Save("CombatDatumPoint", datumPointGot);
	}

	public int GetRewardDatumPointClaimed()
	{
		return datumPointGot;
	}

	public void SetEnergyGotPerDay(DateTime date, int number)
	{
		EventEnergyGotPerDay = new EnergyGotPerDay { currentDate = date, numberOfEventEnergyGotCurrentDay = number };
		SaveLoadHandler.Save("EventEnergyGotPerDay", EventEnergyGotPerDay);
	}

	/// <summary>
	/// Marks each enemy (gun stock) Dead at 0 hp and Alive above it, points currentCompartment at the
	/// first one still alive (the count when all are down), then saves the boss and its server record.
	/// </summary>
	public void CheckHpGunStock()
	{
		List<Enemy> enemies = CombatEventBoss.listEnemies;
		foreach (Enemy enemy in enemies)
		{
			enemy.state = enemy.currentHp > 0 ? EnemyStates.Alive : EnemyStates.Dead;
		}
		int alive = enemies.FindIndex(e => e.state == EnemyStates.Alive);
		CombatEventBoss.currentCompartment = alive < 0 ? enemies.Count : alive;
		SaveLoadHandler.Save("CombatEventBoss", CombatEventBoss);
		SetDataForServer();
	}

	public void SetDataForServer()
	{
		combatEventBossStateServer = new CombatEventBossStateServer
		{
			eventName = CombatEventBoss.eventName,
			currentCompartment = CombatEventBoss.currentCompartment,
			isFistTimeFighting = CombatEventBoss.isFistTimeFighting,
			listEnemies = CombatEventBoss.listEnemies.Select(e => new CombatEventEnemyServer
			{
				id = e.id,
				currentHp = e.currentHp,
				isCollectReward = e.isCollectReward,
				state = e.state.ToString()
			}).ToList()
		};
	}
}
