using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The four boosters, each from its save or else from the BoostInfo data file, and the ones chosen
/// for the next mission.
/// </summary>
public class BoostHandler : Singleton<BoostHandler>
{
    /// <summary>
    /// The boosters as the server gets them, rebuilt whenever one is saved.
    /// </summary>
    public List<BoostInfoServer> listBoosters;

    /// <summary>
    /// Boosters chosen for the next mission.
    /// </summary>
    public List<BoosterKind> listBoostChosen = new List<BoosterKind>();

    Dictionary<BoosterKind, BoostInfo> boosts;

    protected override void Awake()
    {
        base.Awake();
        boosts = JsonConvert.DeserializeObject<List<BoostInfo>>(Resources.Load<TextAsset>("BoostInfo").text)
            .ToDictionary(boost => boost.id, boost => SaveLoadHandler.Exist(BoostInfo.SaveKey(boost.id))
                ? SaveLoadHandler.Load<BoostInfo>(BoostInfo.SaveKey(boost.id))
                : boost);
        SetDataForServer();
    }

    public BoostInfo GetBoost(BoosterKind kind)
    {
        return boosts[kind];
    }

    public void SetDataForServer()
    {
        listBoosters = boosts.Values.Select(boost => new BoostInfoServer
            { id = boost.id.ToString(), numberOfBoost = boost.numberOfBoost, value = boost.value }).ToList();
    }

    /// <summary>
    /// Chooses the booster for the next mission; a second call for it takes the choice back.
    /// </summary>
    public void ChooseBoost(BoosterKind kind)
    {
        if (!listBoostChosen.Remove(kind))
        {
            listBoostChosen.Add(kind);
        }
    }
}
