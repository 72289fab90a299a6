// Stand-ins for the AdMob (AdMobAndroid) and Chartboost (ChartboostAndroid) ad services: no ad is
// fetched or shown; each call prints what it was asked and keeps that state.
using System;

public enum AdMobAndroidAd { banner, mrec }
public enum AdMobAdPlacement { bottom_center }

public static class AdMobAndroid
{
    public static string appId;
    // The banner shown, as kind and place; null when there is none.
    public static string banner;

    public static void init(string id)
    {
        appId = id;
        Console.WriteLine("AdMob: init with id " + id);
    }

    public static void createBanner(AdMobAndroidAd kind, AdMobAdPlacement placement)
    {
        banner = kind + " at " + placement;
        Console.WriteLine("AdMob: createBanner " + banner);
    }

    public static void destroyBanner()
    {
        banner = null;
        Console.WriteLine("AdMob: banner removed");
    }
}

public static class ChartboostAndroid
{
    public static string appId;
    public static bool interstitialCached;

    public static void init(string id, string appSignature, bool testMode)
    {
        appId = id;
        Console.WriteLine("Chartboost: init with id " + id + " and signature " + appSignature);
    }

    public static void cacheInterstitial(string location)
    {
        interstitialCached = true;
        Console.WriteLine("Chartboost: interstitial cached");
    }

    public static void showInterstitial(string location)
    {
        interstitialCached = false;
        Console.WriteLine("Chartboost: interstitial shown");
    }
}
