// Stand-in for the ConsoliAds ad SDK: the rewarded-video event, analytics lines printed, and the
// store page address, all set on its Instance as its prefab would be.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdShownEvent;

    public string productName = "";
    public string rateUsURL = "";

    public void LogScreen(string screen)
    {
        Engine.Print("analytics " + screen);
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }

    internal static void RewardedVideoShown()
    {
        if (onRewardedVideoAdShownEvent != null) onRewardedVideoAdShownEvent();
    }
}
