using System;

/// <summary>
/// One squad slot: whether it is unlocked and the aircraft, wingman and device it holds (null when
/// empty). By number a holding is the kind's value, and a negative number means empty.
/// </summary>
[Serializable]
public class SlotInfo
{
    public int index;
    public bool isUnlocked;
    public AircraftKind? aircraftHolding;
    public WingmanKind? wingmanHolding;
    public DeviceKind? deviceHolding;

    public void SetSlotState(bool unlocked)
    {
        isUnlocked = unlocked;
    }

    public void SetAircraftHoldingInInt(int kind)
    {
        aircraftHolding = kind < 0 ? null : (AircraftKind) kind;
    }

    public void SetWingmanHoldingInInt(int kind)
    {
        wingmanHolding = kind < 0 ? null : (WingmanKind) kind;
    }

    public void SetDeviceHoldingInInt(int kind)
    {
        deviceHolding = kind < 0 ? null : (DeviceKind) kind;
    }

    public bool CheckUsingAircraftKind(AircraftKind kind)
    {
        return aircraftHolding == kind;
    }

    public bool CheckUsingWingmanKind(WingmanKind kind)
    {
        return wingmanHolding == kind;
    }

    public bool CheckUsingDeviceKind(DeviceKind kind)
    {
        return deviceHolding == kind;
    }

    /// <summary>
    /// Saves the slot and raises SlotHandler.OnSlotHasNotification with its index.
    /// </summary>
    public void Save()
    {
        SaveLoadHandler.Save(SlotHandler.SaveKey(index), this);
        SlotHandler.Instance.SlotChanged(index);
    }
}
