/*
 * Copies store settings chosen in the inspector into PlayerPrefs during Awake. These are the
 * selected store name, AdMob IDs, Chartboost IDs and app signatures, more-games pages, rate-game
 * links, and the play count needed before the rate prompt appears. Other scripts read them only by
 * key string. For example, the ad scripts read "appstore" and then keys like "amazon_admobID", so
 * a key renamed here would make them get an empty string. Unity runs all Awake calls before any
 * Start in a loaded scene, so Start methods there see these values.
 */
using UnityEngine;

[System.Serializable]
public class GlobalSettingsAndVariables : MonoBehaviour
{
    /// <summary>
    /// Written as the enum member's name. The ad scripts compare it with strings such as "google"
    /// or "otherAppStores", so only members spelled exactly that way pick an ID there.
    /// </summary>
    public AppStores appstore;

    /// <summary>
    /// AdMob ad unit IDs, one per store, each saved under a key with the same name as its field.
    /// </summary>
    public string googlePlay_admobID;

    public string amazon_admobID;

    public string ios_admobID;

    public string slideme_admobID;

    public string opera_admobID;

    public string samsung_admobID;

    public string mobango_admobID;

    public string otherAppStores_admobID;

    /// <summary>
    /// Chartboost ID and app signature pairs per store. The Chartboost script passes both together
    /// to init, so each store needs a matching pair.
    /// </summary>
    public string googlePlay_chartboostID;

    public string googlePlay_chartboostAppSignature;

    public string amazon_chartboostID;

    public string amazon_chartboostAppSignature;

    public string ios_chartboostID;

    public string ios_chartboostAppSignature;

    public string slideme_chartboostID;

    public string slideme_chartboostAppSignature;

    public string opera_chartboostID;

    public string opera_chartboostAppSignature;

    public string samsung_chartboostID;

    public string samsung_chartboostAppSignature;

    public string mobango_chartboostID;

    public string mobango_chartboostAppSignature;

    public string otherAppStores_chartboostID;

    public string otherAppStores_chartboostAppSignature;

    /// <summary>
    /// More-games page addresses per store, saved under keys with the same name as their fields.
    /// </summary>
    public string moreGamesPage_googlePlay;

    public string moreGamesPage_amazon;

    public string moreGamesPage_ios;

    public string moreGamesPage_slideme;

    public string moreGamesPage_opera;

    public string moreGamesPage_samsung;

    public string moreGamesPage_mobango;

    public string moreGamesPage_otherAppStores;

    /// <summary>
    /// Rate-game links per store, saved under keys with the same name as their fields.
    /// </summary>
    public string rateGameLink_googlePlay;

    public string rateGameLink_amazon;

    public string rateGameLink_ios;

    public string rateGameLink_slideme;

    public string rateGameLink_opera;

    public string rateGameLink_samsung;

    public string rateGameLink_mobango;

    public string rateGameLink_otherAppStores;

    /// <summary>
    /// Number of plays before the rate prompt appears; it is saved as an int.
    /// </summary>
    public int numberOfTimesNeededToPlayForRateGameToAppear;

    /// <summary>
    /// Unity applies serialized inspector values after the constructor, so these are only the
    /// defaults for new components. For example, the threshold stays 15 unless it is set in the
    /// inspector.
    /// </summary>
    public GlobalSettingsAndVariables()
    {
        moreGamesPage_googlePlay = string.Empty;
        moreGamesPage_amazon = string.Empty;
        moreGamesPage_ios = string.Empty;
        moreGamesPage_slideme = string.Empty;
        moreGamesPage_opera = string.Empty;
        moreGamesPage_samsung = string.Empty;
        moreGamesPage_mobango = string.Empty;
        moreGamesPage_otherAppStores = string.Empty;
        rateGameLink_googlePlay = string.Empty;
        rateGameLink_amazon = string.Empty;
        rateGameLink_ios = string.Empty;
        rateGameLink_slideme = string.Empty;
        rateGameLink_opera = string.Empty;
        rateGameLink_samsung = string.Empty;
        rateGameLink_mobango = string.Empty;
        rateGameLink_otherAppStores = string.Empty;
        numberOfTimesNeededToPlayForRateGameToAppear = 15;
    }

    public virtual void Awake()
    {
        // Every Awake overwrites the stored values, so the inspector settings of the last object
        // to wake win over anything saved earlier.
        PlayerPrefs.SetString("appstore", appstore.ToString());
        // Reads the key back right away, so the log shows the stored store name.
        Debug.Log(PlayerPrefs.GetString("appstore"));
        PlayerPrefs.SetString("googlePlay_admobID", googlePlay_admobID);
        PlayerPrefs.SetString("amazon_admobID", amazon_admobID);
        PlayerPrefs.SetString("ios_admobID", ios_admobID);
        PlayerPrefs.SetString("slideme_admobID", slideme_admobID);
        PlayerPrefs.SetString("opera_admobID", opera_admobID);
        PlayerPrefs.SetString("samsung_admobID", samsung_admobID);
        PlayerPrefs.SetString("mobango_admobID", mobango_admobID);
        PlayerPrefs.SetString("otherAppStores_admobID", otherAppStores_admobID);
        PlayerPrefs.SetString("googlePlay_chartboostID", googlePlay_chartboostID);
        PlayerPrefs.SetString("googlePlay_chartboostAppSignature", googlePlay_chartboostAppSignature);
        PlayerPrefs.SetString("amazon_chartboostID", amazon_chartboostID);
        PlayerPrefs.SetString("amazon_chartboostAppSignature", amazon_chartboostAppSignature);
        PlayerPrefs.SetString("ios_chartboostID", ios_chartboostID);
        PlayerPrefs.SetString("ios_chartboostAppSignature", ios_chartboostAppSignature);
        PlayerPrefs.SetString("slideme_chartboostID", slideme_chartboostID);
        PlayerPrefs.SetString("slideme_chartboostAppSignature", slideme_chartboostAppSignature);
        PlayerPrefs.SetString("opera_chartboostID", opera_chartboostID);
        PlayerPrefs.SetString("opera_chartboostAppSignature", opera_chartboostAppSignature);
        PlayerPrefs.SetString("samsung_chartboostID", samsung_chartboostID);
        PlayerPrefs.SetString("samsung_chartboostAppSignature", samsung_chartboostAppSignature);
        PlayerPrefs.SetString("mobango_chartboostID", mobango_chartboostID);
        PlayerPrefs.SetString("mobango_chartboostAppSignature", mobango_chartboostAppSignature);
        PlayerPrefs.SetString("otherAppStores_chartboostID", otherAppStores_chartboostID);
        PlayerPrefs.SetString("otherAppStores_chartboostAppSignature", otherAppStores_chartboostAppSignature);
        PlayerPrefs.SetString("moreGamesPage_googlePlay", moreGamesPage_googlePlay);
        PlayerPrefs.SetString("moreGamesPage_amazon", moreGamesPage_amazon);
        PlayerPrefs.SetString("moreGamesPage_ios", moreGamesPage_ios);
        PlayerPrefs.SetString("moreGamesPage_slideme", moreGamesPage_slideme);
        PlayerPrefs.SetString("moreGamesPage_opera", moreGamesPage_opera);
        PlayerPrefs.SetString("moreGamesPage_samsung", moreGamesPage_samsung);
        PlayerPrefs.SetString("moreGamesPage_mobango", moreGamesPage_mobango);
        PlayerPrefs.SetString("moreGamesPage_otherAppStores", moreGamesPage_otherAppStores);
        PlayerPrefs.SetString("rateGameLink_googlePlay", rateGameLink_googlePlay);
        PlayerPrefs.SetString("rateGameLink_amazon", rateGameLink_amazon);
        PlayerPrefs.SetString("rateGameLink_ios", rateGameLink_ios);
        PlayerPrefs.SetString("rateGameLink_slideme", rateGameLink_slideme);
        PlayerPrefs.SetString("rateGameLink_opera", rateGameLink_opera);
        PlayerPrefs.SetString("rateGameLink_samsung", rateGameLink_samsung);
        PlayerPrefs.SetString("rateGameLink_mobango", rateGameLink_mobango);
        PlayerPrefs.SetString("rateGameLink_otherAppStores", rateGameLink_otherAppStores);
        PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", numberOfTimesNeededToPlayForRateGameToAppear);
    }
}
