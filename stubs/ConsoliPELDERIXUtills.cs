// Stand-in for the game's ad wrapper over ConsoliAds: ads are printed, not shown. Once ads are
// removed (MyPlayerPrefs.removeAds saved as 1) no banner, interstitial or exit ad shows.
using UnityEngine;

public class ConsoliPELDERIXUtills
{
    static bool bannerShown;

    static bool adsRemoved()
    {
        return PlayerPrefs.GetInt(MyPlayerPrefs.removeAds, 0) == 1;
    }

    public static void showBanner()
    {
        if (adsRemoved()) return;
        bannerShown = true;
        Engine.Print("ad banner");
    }

    public static void hideBanner()
    {
        if (!bannerShown) return;
        bannerShown = false;
        Engine.Print("ad banner hidden");
    }

    /// <summary>Ad 4 is the rewarded video; any other number is an interstitial.</summary>
    public static void showAd(int adNo)
    {
        if (adNo == 4)
        {
            Engine.Print("ad rewarded video");
            ConsoliAds.RewardedVideoShown();
        }
        else if (!adsRemoved())
        {
            Engine.Print("ad interstitial " + adNo);
        }
    }

    public static void showExitAd()
    {
        if (!adsRemoved()) Engine.Print("ad exit");
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.removeAds, 1);
    }

    public static void logScreen(string screen)
    {
        ConsoliAds.Instance.LogScreen(screen);
    }
}
