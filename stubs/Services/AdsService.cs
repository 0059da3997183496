// Stands in for the ads network's rewarded videos: a video plays for one frame and completes.
using System;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public static class AdsService
{
    /// <summary>Plays a rewarded video; onCompleted is called on the next frame, when it has been watched.</summary>
    public static void ShowRewardedVideo(Action onCompleted) => Timing.RunCoroutine(Play(onCompleted));

    static IEnumerator<float> Play(Action onCompleted)
    {
        Debug.Log("Ads: rewarded video playing");
        yield return Timing.WaitForOneFrame;
        onCompleted();
    }
}
