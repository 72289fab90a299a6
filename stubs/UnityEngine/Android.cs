// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: no Java,
// only the calls that read the display's metrics, answered from AndroidDevice.displayMetrics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        // The display: a phone 4 inches tall (1280 pixels at 320 dpi) unless a caller sets another.
        public static Dictionary<string, object> displayMetrics;

        internal static void Reset() => displayMetrics = new Dictionary<string, object>
        {
            ["density"] = 2f, ["densityDpi"] = 320, ["heightPixels"] = 1280, ["widthPixels"] = 720,
            ["scaledDensity"] = 2f, ["xdpi"] = 320f, ["ydpi"] = 320f,
        };
    }

    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className) { this.className = className; }

        public T Get<T>(string fieldName) => (T)fields[fieldName];
        public T GetStatic<T>(string fieldName) => (T)Java(fieldName, null);
        public T Call<T>(string methodName, params object[] args) => (T)Java(methodName, args);
        public void Call(string methodName, params object[] args) => Java(methodName, args);

        object Java(string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getWindowManager": return new AndroidJavaObject("android.view.WindowManager");
                case "android.view.WindowManager.getDefaultDisplay": return new AndroidJavaObject("android.view.Display");
                case "android.view.Display.getMetrics":
                    foreach (var metric in AndroidDevice.displayMetrics) ((AndroidJavaObject)args[0]).fields[metric.Key] = metric.Value;
                    return null;
            }
            // Unity reports a missing Java member as an AndroidJavaException; this stub throws
            // InvalidOperationException with the same NoSuchMethodError text.
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
