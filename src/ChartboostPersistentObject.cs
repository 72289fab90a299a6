/*
 * Starts the Chartboost plugin with the ID and app signature stored in PlayerPrefs for the current
 * "appstore" value. It then caches an interstitial and shows one about a second later. Each level
 * load caches another interstitial without showing it. Every show is followed at once by a new
 * cache request. A stored purchase flag skips the show and that follow-up cache, but not the
 * caching done at start or on level load.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChartboostPersistentObject : MonoBehaviour
{
    public virtual void Start()
    {
        if (PlayerPrefs.GetString("appstore") == "google")
            ChartboostAndroid.init(PlayerPrefs.GetString("googlePlay_chartboostID"), PlayerPrefs.GetString("googlePlay_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "amazon")
            ChartboostAndroid.init(PlayerPrefs.GetString("amazon_chartboostID"), PlayerPrefs.GetString("amazon_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "slideme")
            ChartboostAndroid.init(PlayerPrefs.GetString("slideme_chartboostID"), PlayerPrefs.GetString("slideme_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "opera")
            ChartboostAndroid.init(PlayerPrefs.GetString("opera_chartboostID"), PlayerPrefs.GetString("opera_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "samsung")
            ChartboostAndroid.init(PlayerPrefs.GetString("samsung_chartboostID"), PlayerPrefs.GetString("samsung_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "mobango")
            ChartboostAndroid.init(PlayerPrefs.GetString("mobango_chartboostID"), PlayerPrefs.GetString("mobango_chartboostAppSignature"), true);
        else if (PlayerPrefs.GetString("appstore") == "otherAppStores")
            ChartboostAndroid.init(PlayerPrefs.GetString("otherAppStores_chartboostID"), PlayerPrefs.GetString("otherAppStores_chartboostAppSignature"), true);
        
        // If the store name matched no branch above, init is skipped but caching and the delayed
        // show still happen.
        ChartboostAndroid.cacheInterstitial(null);
        ShowChartboostAd();
    }

    /// <summary>
    /// Unity calls this after each level load; it only refreshes the cache and never shows an ad.
    /// </summary>
    public virtual void OnLevelWasLoaded(int level)
    {
        ChartboostAndroid.cacheInterstitial(null);
    }

    public virtual void ShowChartboostAd()
    {
        // Invoke finds the target by its string name, so renaming ShowChartboostAd_invoked would
        // stop the show without any compile error.
        Invoke("ShowChartboostAd_invoked", 1f);
    }

    public virtual void ShowChartboostAd_invoked()
    {
        Debug.Log("################ ShowChartboostAd_invoked() called");

        if (PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
            return;

        // Shows the cached interstitial, then asks for the next one right away so a later show has
        // one ready.
        ChartboostAndroid.showInterstitial(null);
        ChartboostAndroid.cacheInterstitial(null);
    }
}
