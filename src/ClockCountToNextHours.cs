using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down to a time some hours ahead (set by ResetTime) on its text. The end is saved under
/// saveKey, so a restart keeps it; with none saved the count is already complete. Once the count
/// is complete, OnCompleteCountDownTime runs once after each enable.
/// </summary>
public class ClockCountToNextHours : MonoBehaviour
{
    public TextMeshProUGUI txtTime;
    public string saveKey;
    public float hours = 1f;
    public Action OnCompleteCountDownTime;

    private DateTime? endTime;
    private bool isCompleteRaised;

    private DateTime EndTime
    {
        get
        {
            if (endTime == null)
            {
                endTime = SaveLoadHandler.Load<DateTime>(saveKey);
            }
            return endTime.Value;
        }
    }

    private void OnEnable()
    {
        isCompleteRaised = false;
    }

    public bool IsCompleteCountDownTime()
    {
        return DateTime1945.Now >= EndTime;
    }

    /// <summary>
    /// Starts the count again from now.
    /// </summary>
    public void ResetTime()
    {
        endTime = DateTime1945.Now.AddHours(hours);
        SaveLoadHandler.Save(saveKey, endTime.Value);
        isCompleteRaised = false;
    }

    private void Update()
    {
        if (!IsCompleteCountDownTime())
        {
            TimeSpan left = EndTime - DateTime1945.Now;
            txtTime.SetText("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
        }
        else if (!isCompleteRaised)
        {
            isCompleteRaised = true;
            if (OnCompleteCountDownTime != null)
            {
                OnCompleteCountDownTime();
            }
        }
    }
}
