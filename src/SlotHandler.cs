using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The four squad slots, each from its save or else from PlayerDefaults: the first
/// numberOfUnlockedSlot are unlocked and slot 0 holds aircraftInFirstSlot.
/// </summary>
public class SlotHandler : Singleton<SlotHandler>
{
    public const int NumberOfSlot = 4;

    /// <summary>
    /// Raised when a slot is saved, with the changed slot's index.
    /// </summary>
    public static event Action<List<int>> OnSlotHasNotification;

    /// <summary>
    /// The slots as the server gets them, rebuilt whenever one is saved.
    /// </summary>
    public List<SlotInfoServer> listSlot;

    /// <summary>
    /// The slot the hangar edits.
    /// </summary>
    public int CurrentSlot;

    List<SlotInfo> slots;

    internal static string SaveKey(int index)
    {
        return "SlotInfo_" + index;
    }

    protected override void Awake()
    {
        base.Awake();
        var defaults = JObject.Parse(Resources.Load<TextAsset>("PlayerDefaults").text);
        int unlockedSlots = (int) defaults["numberOfUnlockedSlot"];
        var aircraft = Enum.Parse<AircraftKind>((string) defaults["aircraftInFirstSlot"]);
        slots = Enumerable.Range(0, NumberOfSlot).Select(i => SaveLoadHandler.Exist(SaveKey(i))
            ? SaveLoadHandler.Load<SlotInfo>(SaveKey(i))
            : new SlotInfo { index = i, isUnlocked = i < unlockedSlots, aircraftHolding = i == 0 ? aircraft : null }).ToList();
        SetDataForServer();
    }

    public SlotInfo GetSlot(int index)
    {
        return slots[index];
    }

    public int GetNumberOfUnlockedSlot()
    {
        return slots.Count(slot => slot.isUnlocked);
    }

    public void SetDataForServer()
    {
        listSlot = slots.Select(slot => new SlotInfoServer
        {
            isUnlocked = slot.isUnlocked,
            aircraftHoldingByInt = slot.aircraftHolding.HasValue ? (int) slot.aircraftHolding.Value : -1,
            wingmanHoldingByInt = slot.wingmanHolding.HasValue ? (int) slot.wingmanHolding.Value : -1,
            deviceHoldingByInt = slot.deviceHolding.HasValue ? (int) slot.deviceHolding.Value : -1
        }).ToList();
    }

    internal void SlotChanged(int index)
    {
        SetDataForServer();
        if (OnSlotHasNotification != null)
        {
            OnSlotHasNotification(new List<int> { index });
        }
    }
}
