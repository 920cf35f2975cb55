// A plain stand-in for the Appodeal plug-in's AppodealDemo: each show call writes one line naming
// the ad to the player log and shows nothing.
using UnityEngine;

public class AppodealDemo : MonoBehaviour
{
    public static AppodealDemo instance;

    void Awake()
    {
        instance = this;
    }

    public void showInterstitial()
    {
        Debug.Log("Appodeal: interstitial");
    }

    public void showInterstitialOrVideo()
    {
        Debug.Log("Appodeal: interstitial or video");
    }

    public void showSkippableVideo()
    {
        Debug.Log("Appodeal: skippable video");
    }

    public void showBanner()
    {
        Debug.Log("Appodeal: banner");
    }
}
