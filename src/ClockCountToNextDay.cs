using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down to the next midnight on its text, in textTimeFormat ({0} hours, {1} minutes,
/// {2} seconds). Enabling it or ResetTime aims it at the coming midnight again.
/// </summary>
public class ClockCountToNextDay : MonoBehaviour
{
    public TextMeshProUGUI txtTime;
    public string textTimeFormat = "{0:00}:{1:00}:{2:00}";

    private DateTime nextDay;

    private void OnEnable()
    {
        ResetTime();
    }

    public void ResetTime()
    {
        nextDay = DateTime1945.Now.Date.AddDays(1);
    }

    private void Update()
    {
        TimeSpan left = nextDay > DateTime1945.Now ? nextDay - DateTime1945.Now : TimeSpan.Zero;
        txtTime.SetText(textTimeFormat, (int)left.TotalHours, left.Minutes, left.Seconds);
    }
}
