// Stand-in for the Android ad SDK behind AdmofiAndroid (its Java plugin object, which the game calls
// through AndroidJavaObject): a requested ad is answered with loaded and ready on a later frame, a shown
// interstitial or video with completed; with no network (Application.internetReachability) a request is
// answered with no network. The answers reach the game as the plugin's do: as messages to the object
// named AdmofiAndroidManager. Other calls (init, banners) are only recorded.
using UnityEngine;

public static class AdmofiPlugin
{
    /// <summary>The plugin object that the game calls (AdmofiUnityPlugin.instance()).</summary>
    public const string Instance = "com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin.instance";

    public static void Call(string a_Method, object[] a_Args)
    {
        switch (a_Method)
        {
            case "requestInterstitalAd":
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Answer("onAdmErrorNoNetwork", a_Args[0]);
                    break;
                }
                Answer("onAdmAdLoaded", a_Args[0]);
                Answer("onAdmAdReady", a_Args[0]);
                break;
            case "showInterstitalAd":
                Answer("onAdmCompleted", a_Args[0]);
                break;
        }
    }

    static void Answer(string a_Message, object a_Unit)
    {
        Engine.Post(() => GameObject.Find("AdmofiAndroidManager")?.SendMessage(a_Message, a_Unit));
    }
}
