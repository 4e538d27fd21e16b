// Stand-in for the ConsoliAds ad service, which can't be had here: a rewarded video "plays" at once
// and reports itself watched; removing ads is stored where the store reads it.
using System;
using UnityEngine;

public static class ConsoliAds
{
    public static Action onRewardedVideoAdShownEvent;
}

public static class ConsoliGSSUtills
{
    public static void showRewardedVideo() => ConsoliAds.onRewardedVideoAdShownEvent?.Invoke();
    public static void logScreen(string message) => Debug.Log(message);
    public static void removeAds() => PlayerPrefs.SetInt("RemoveAds", 1);
}
