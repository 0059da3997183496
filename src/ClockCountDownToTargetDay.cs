using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down to a target date, by the game's clock, in the TextMeshProUGUI on the same GameObject:
/// "2d 05:04:03", or "05:04:03" on the last day. It shows nothing until SetTargetDate.
/// </summary>
public class ClockCountDownToTargetDay : MonoBehaviour
{
    TextMeshProUGUI txtClock;
    DateTime? targetDate;

    /// <summary>
    /// The time the countdown is measured from.
    /// </summary>
    protected virtual DateTime Now
    {
        get
        {
            return DateTime1945.Now;
        }
    }

    void Awake()
    {
        txtClock = GetComponent<TextMeshProUGUI>();
    }

    public void SetTargetDate(DateTime target)
    {
        targetDate = target;
        Update();
    }

    void Update()
    {
        if (targetDate == null)
        {
            return;
        }
        TimeSpan left = targetDate.Value - Now;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        txtClock.SetText(left.Days > 0 ? left.Days + "d " + left.ToString(@"hh\:mm\:ss") : left.ToString(@"hh\:mm\:ss"));
    }
}
