using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The rewards of one level at one difficulty. The LevelRewardInfo data file holds a row per level,
/// zero-based in order, with a list per difficulty; a reward reads "Money 150" or, for modules and
/// boosts, "ModuleAircraft CurtissP36Hawk 3" (unit, kind, amount).
/// </summary>
public class LevelRewardInfo
{
    static List<Dictionary<DifficultKind, List<string>>> sheet;

    public List<string> rewards;

    public static LevelRewardInfo Get(int level, DifficultKind difficult)
    {
        if (sheet == null)
        {
            sheet = JsonConvert.DeserializeObject<List<Dictionary<DifficultKind, List<string>>>>(
                Resources.Load<TextAsset>("LevelRewardInfo").text);
        }
        return new LevelRewardInfo { rewards = sheet[level][difficult] };
    }

    /// <summary>
    /// Item2 is a boxed int for Money, Gem, HonorPoint and Energy, and a KeyValuePair of the kind
    /// and the amount for modules and boosts.
    /// </summary>
    public List<Tuple<GameUnit, object>> GetListReward()
    {
        return rewards.Select(reward =>
        {
            var parts = reward.Split(' ');
            var unit = Enum.Parse<GameUnit>(parts[0]);
            int amount = int.Parse(parts[parts.Length - 1]);
            object value = unit switch
            {
                GameUnit.ModuleAircraft => new KeyValuePair<AircraftKind, int>(Enum.Parse<AircraftKind>(parts[1]), amount),
                GameUnit.ModuleWingman => new KeyValuePair<WingmanKind, int>(Enum.Parse<WingmanKind>(parts[1]), amount),
                GameUnit.ModuleDevice => new KeyValuePair<DeviceKind, int>(Enum.Parse<DeviceKind>(parts[1]), amount),
                GameUnit.Boost => new KeyValuePair<BoosterKind, int>(Enum.Parse<BoosterKind>(parts[1]), amount),
                _ => amount
            };
            return Tuple.Create(unit, value);
        }).ToList();
    }
}
