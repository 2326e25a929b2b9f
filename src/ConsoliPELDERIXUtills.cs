using UnityEngine;
using SingleSceneTemplate;

/// <summary>
/// shows the ad service's ads, none once ads are removed
/// </summary>
public static class ConsoliPELDERIXUtills
{
    public static void showAd(int index)
    {
        if (PlayerPrefs.GetInt(Constants.removeAds, 0) == 0)
            ConsoliAds.Instance.ShowInterstitial(index);
    }

    public static void showRewardedVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo(0);
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt(Constants.removeAds, 1);
    }
}
