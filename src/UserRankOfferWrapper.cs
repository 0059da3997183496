using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The airman rank packs from the data file "UserRankOfferWrapper", one a pilot rank: its gem
/// price before and after the discount and what it gives.
/// </summary>
public static class UserRankOfferWrapper
{
    public class Row
    {
        public int rank;
        public int gemOriginal;
        public int gemSaleOff;
        public Dictionary<GameUnit, int> rewards;
    }

    private static Dictionary<int, Row> rows;

    /// <summary>
    /// The rank's pack, or null when that rank has none.
    /// </summary>
    public static Row Get(int rank)
    {
        if (rows == null)
        {
            rows = JsonConvert.DeserializeObject<List<Row>>(Resources.Load<TextAsset>("UserRankOfferWrapper").text).ToDictionary(row => row.rank);
        }
        return rows.TryGetValue(rank, out Row row) ? row : null;
    }

    public static int GetGemOriginal(int rank)
    {
        return Get(rank).gemOriginal;
    }

    public static int GetGemSaleOff(int rank)
    {
        return Get(rank).gemSaleOff;
    }
}
