using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The energy a level costs to play at each difficulty: one row per level of the EnergyInfoSheet
/// data file, keyed by the one-based level.
/// </summary>
public class EnergyInfoSheet
{
    static Dictionary<int, EnergyInfoSheet> rows;

    public int level;
    public int numberUse_Easy;
    public int numberUse_Medium;
    public int numberUse_Hard;

    public static EnergyInfoSheet Get(int level)
    {
        if (rows == null)
        {
            rows = JsonConvert.DeserializeObject<List<EnergyInfoSheet>>(Resources.Load<TextAsset>("EnergyInfoSheet").text)
                .ToDictionary(row => row.level);
        }
        return rows[level];
    }
}
