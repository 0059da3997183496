/*
 * Keeps the player's currencies in one Units object that Data loads on first use. It comes from
 * the save if one exists, otherwise from the PlayerDefaults resource. Every Add changes one field
 * and saves the whole object under "GameUnit".
 */
using System;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's currencies: money, gems, energy and golden modules. Every change is saved at once; a
/// new player starts from PlayerDefaults.
/// </summary>
public class GameUnitWrapper : Singleton<GameUnitWrapper>
{
	[Serializable]
	class Units
	{
		/// <summary>
		/// These names are the JSON keys in both the save and PlayerDefaults.
		/// </summary>
		public int money, gem, energy, moduleGoldenAircraft, moduleGoldenWingman, moduleGoldenDevice;
	}

	const string SaveKey = "GameUnit";
	Units units;

	Units Data
	{
		get
		{
			if (units == null)
			{
				// A new player's defaults are not written to the save until the first change.
				units = SaveLoadHandler.Exist(SaveKey)
					? SaveLoadHandler.Load<Units>(SaveKey)
					: JsonConvert.DeserializeObject<Units>(Resources.Load<TextAsset>("PlayerDefaults").text);
			}
			return units;
		}
	}

	public int Money
	{
		get
		{
			return Data.money;
		}
	}
	public int Gem
	{
		get
		{
			return Data.gem;
		}
	}
	public int Energy
	{
		get
		{
			return Data.energy;
		}
	}
	public int ModuleGoldenAircraft
	{
		get
		{
			return Data.moduleGoldenAircraft;
		}
	}
	public int ModuleGoldenWingman
	{
		get
		{
			return Data.moduleGoldenWingman;
		}
	}
	public int ModuleGoldenDevice
	{
		get
		{
			return Data.moduleGoldenDevice;
		}
	}

	public void AddMoney(int amount) { Data.money += amount; Save(); }
	public void AddGem(int amount) { Data.gem += amount; Save(); }
	public void AddEnergy(int amount) { Data.energy += amount; Save(); }
	/// <summary>
	/// Adds the amount negated, so MinusGem(30) with 100 gems leaves 70.
	/// </summary>
	public void MinusGem(int amount) { AddGem(-amount); }
	public void MinusEnergy(int amount) { AddEnergy(-amount); }
	public void AddModuleGoldenAircraft(int amount) { Data.moduleGoldenAircraft += amount; Save(); }
	public void AddModuleGoldenWingman(int amount) { Data.moduleGoldenWingman += amount; Save(); }
	public void AddModuleGoldenDevice(int amount) { Data.moduleGoldenDevice += amount; Save(); }

	void Save()
	{
		// Writes the whole Units object under one key every time.
		SaveLoadHandler.Save(SaveKey, Data);
	}
}
