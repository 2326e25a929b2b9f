// Stand-in for the ConsoliAds SDK (ad service): prints what it is asked to show; a rewarded video counts as watched.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public delegate void RewardedVideoAdShownEvent();
    public static event RewardedVideoAdShownEvent onRewardedVideoAdShownEvent;

    public string productName = "Sniper";

    public void LogScreen(string screen) { Debug.Log("ConsoliAds: " + screen); }
    public string RateUsURL() { return "https://play.google.com/store/apps/details?id=com.pelderix.sniper"; }
    public string MoreFunURL() { return "https://play.google.com/store/apps/developer?id=PELDERIX"; }
    public void ShowInterstitial(int sceneIndex) { Debug.Log("ConsoliAds: interstitial " + sceneIndex); }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Debug.Log("ConsoliAds: rewarded video " + sceneIndex);
        if (onRewardedVideoAdShownEvent != null) onRewardedVideoAdShownEvent();
    }
}
