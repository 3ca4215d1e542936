// Stand-in for the ad service, which cannot be had here: no ad is shown; it reports the rewarded ad
// watched to the end and calls back.
using System;
using UnityEngine;

public static class AdsManager
{
    public static void ShowRewardedAd(Action onRewarded)
    {
        Debug.Log("rewarded ad watched to the end");
        onRewarded();
    }
}
