/*
 * Reads the Android display metrics through JNI, works out the screen's physical width and height
 * in inches, writes every raw metric to a debug text mesh, and then places an AdMob banner at the
 * bottom center. The ad size depends on the height in inches. The ad unit ID is chosen in
 * PlayerPrefs by the "appstore" value, so those keys must already be written when Start runs. A
 * stored purchase flag stops the ad setup before init or banner creation.
 */
using UnityEngine;

[System.Serializable]
public class AdmobPersistentObject : MonoBehaviour
{
    public TextMesh debugText;
    public float widthInches;
    public float heightInches;

    public virtual void Start()
    {
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics");
        var displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");

        // Struct display metrics with actual display informations
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
        // getMetrics fills the DisplayMetrics object passed to it, so every value read below comes
        // from this call and not from the constructor's defaults.
        defaultDisplay.Call("getMetrics", displayMetrics);

        // get actual values from struct
        float devicePixelRatio = displayMetrics.Get<float>("density");
        int densityDpi = displayMetrics.Get<int>("densityDpi");
        int heightPixels = displayMetrics.Get<int>("heightPixels");
        int widthPixels = displayMetrics.Get<int>("widthPixels");
        float scaledDensity = displayMetrics.Get<float>("scaledDensity");
        float xdpi = displayMetrics.Get<float>("xdpi");
        float ydpi = displayMetrics.Get<float>("ydpi");

        // Physical size is pixels divided by dots per inch on the same axis. For example, 1080 px
        // at 420 xdpi gives about 2.57 inches. The int is turned into a float by a string round
        // trip before the division.
        widthInches  = float.Parse(widthPixels.ToString()) / xdpi;
        heightInches = float.Parse(heightPixels.ToString()) / ydpi;
        debugText.text = "android.util.DisplayMetrics"+"\nDensity: "+devicePixelRatio+"\nDensityDPI: "+densityDpi+"\nHeightPixels: "+heightPixels+"\nWidthPixels: "+widthPixels+"\nScaledDensity: "+scaledDensity+"\nXDPI: "+xdpi+"\nYDPI: "+ydpi+"\n."+"widthInches: "+widthInches+"\nheightInches: "+heightInches;
        // CreateAdBanner reads heightInches, so it has to run after the sizes above are set. If it
        // were called before Start, heightInches would still be 0 and the small banner would be
        // chosen.
        CreateAdBanner();
    }

    public virtual void CreateAdBanner()
    {
        Debug.Log("################ admob CreateAdBanner() called");

        // GetInt returns 0 for a missing key, so only a stored 1 skips ads.
        if (PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
            return;

        // If the store name matches none of these branches, init is never called, but createBanner
        // below still runs.
        if (PlayerPrefs.GetString("appstore") == "google")
            AdMobAndroid.init(PlayerPrefs.GetString("googlePlay_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "amazon")
            AdMobAndroid.init(PlayerPrefs.GetString("amazon_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "slideme")
            AdMobAndroid.init(PlayerPrefs.GetString("slideme_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "opera")
            AdMobAndroid.init(PlayerPrefs.GetString("opera_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "samsung")
            AdMobAndroid.init(PlayerPrefs.GetString("samsung_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "mobango")
            AdMobAndroid.init(PlayerPrefs.GetString("mobango_admobID"));
        else if (PlayerPrefs.GetString("appstore") == "otherAppStores")
            AdMobAndroid.init(PlayerPrefs.GetString("otherAppStores_admobID"));

        // A screen under 5 inches tall gets a standard banner, and 5 inches or more gets the
        // larger mrec unit. For example, 4.2 inches gives banner and 6.1 inches gives mrec.
        if (heightInches < 5)
            AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.bottom_center);
		else AdMobAndroid.createBanner(AdMobAndroidAd.mrec, AdMobAdPlacement.bottom_center);
    }
}
