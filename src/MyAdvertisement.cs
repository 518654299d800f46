/*
 * Shows a full-screen interstitial ad if one has loaded; both public calls act alike, and each
 * call ends by requesting a new ad for the next call.
 */
using GoogleMobileAds.Api;

/// <summary>
/// Full-screen interstitials: a loaded one is shown, then the next is loaded.
/// </summary>
public static class MyAdvertisement
{
    static InterstitialAd interstitial;

    public static void ShowFullNormal()
    {
        ShowFull();
    }

    public static void ShowFullWhenExit()
    {
        ShowFull();
    }

    static void ShowFull()
    {
        // The first call creates the ad here, and it may not have loaded in time to show on that
        // call.
        if (interstitial == null)
            RequestInterstitial();
        if (interstitial.IsLoaded())
            interstitial.Show();
        RequestInterstitial();
    }

    static void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
