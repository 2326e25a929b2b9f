/*
 * Bridges the game's UI to the ConsoliAds ad SDK, Unity's Social API and the in-app purchase code.
 * While enabled, it listens for the rewarded-video-shown event and hides purchase buttons whose
 * items PlayerPrefs already records as owned. A watch-video click stores which reward was asked
 * for in index before the video is shown, and RewardUser reads that value when the SDK raises its
 * event. Purchases go through PELDERIXInAppPurchases with this helper passed along, and
 * PurchaseSuccessful maps each product id from Constants to its reward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SingleSceneTemplate;

public class PELDERIXAdSdkHelper : MonoBehaviour, IGSSInAppPurchases
{
    /// <summary>
    /// Receive the unlock callbacks when the "unlock all levels" or "unlock all guns" product is
    /// bought.
    /// </summary>
    public SingleSceneTemplate.LevelSelection levelSelectionHandler;
    public SingleSceneTemplate.Store weaponSelectionHandler;

    /// <summary>
    /// Hidden in OnEnable when the matching item is already recorded in PlayerPrefs.
    /// </summary>
    public GameObject removeAdsButton, unlockAllLevelsButton, unlockAllGunsButton;

    /// <summary>
    /// Set after a skip-level reward so another skip cannot be granted until EnableOnce clears it
    /// 10 seconds later.
    /// </summary>
    bool once;
    /// <summary>
    /// Stays -1 until a watch-video button is clicked. 0 grants coins, 1 skips the level, and any
    /// other value grants nothing. It is not reset after a reward, so a later rewarded-video event
    /// reuses the last value.
    /// </summary>
    int index = -1;

    void OnEnable()
    {
        // The subscription lasts only while enabled, and OnDisable removes it, so a disabled
        // helper gives no rewards.
        ConsoliAds.onRewardedVideoAdShownEvent += RewardUser;

        if (removeAdsButton && PlayerPrefs.GetInt(Constants.removeAds, 0) == 1)
            removeAdsButton.SetActive(false);

        // Hidden only on an exact match. For example, with totalLevels 10 the stored value must be
        // 9.
        if (unlockAllLevelsButton && PlayerPrefs.GetInt(Constants.levelsUnlocked, 0) == SessionManager.totalLevels - 1)
            unlockAllLevelsButton.SetActive(false);

        // All three weapon keys, with suffixes "0", "1" and "2", must be stored as 1.
        if (unlockAllGunsButton && PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "0", 0) == 1
            && PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "1", 0) == 1
            && PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "2", 0) == 1)
            unlockAllGunsButton.SetActive(false);
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= RewardUser;
    }

    /// <summary>
    /// The parameter shadows the index field and leaves it untouched.
    /// </summary>
    public static void ShowAd(int index)
    {
        ConsoliPELDERIXUtills.showAd(index);
    }

    public static void LogScreen(string log)
    {
        ConsoliAds.Instance.LogScreen(log);
    }

    public static void RateApp()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public static void MoreApps()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public static void ShowAchievements() { Social.ShowAchievementsUI(); }

    public static void ShowLeaderboards() { Social.ShowLeaderboardUI(); }

    /// <summary>
    /// Progress 100.0 reports the achievement as fully unlocked, and the callback ignores the
    /// result.
    /// </summary>
    public static void UnlockAchievement(string Id) { Social.ReportProgress(Id, 100.0, success => { }); }

    public static void SubmitScore(string Id, int score) { Social.ReportScore(score, Id, success => { }); }


    public void WatchVideoButtonClicked(int i)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        // Stored before the video starts because RewardUser reads it to choose the reward.
        index = i;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    void RewardUser()
    {
        if (index == 0)
        {
            // Each coin reward adds 50, with no limit on repeats.
            HeaderFooter.Instance.TotalCoins += 50;
            ConsoliAds.Instance.LogScreen("Watch Video To Get Coins Clicked");
        }
        else if (index == 1 && !once)
        {
            once = true;
            // once blocks a second skip from a repeated event within the 10-second window.
            FindObjectOfType<GamePlayManager>().WatchVideoToSkipLevel();
            StartCoroutine(EnableOnce());
            ConsoliAds.Instance.LogScreen("Watch Video On Skip Clicked On Level number " + SessionManager.currentLevelNumber.ToString());
        }
    }

    System.Collections.IEnumerator EnableOnce()
    {
        // As a Unity coroutine, this stops if the object is deactivated before the wait ends, and
        // once then stays true.
        yield return new WaitForSeconds(10f);
        once = false;
    }

    public void InAppPurchase(string id)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        Debug.Log("Going to Purchase " + id);
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// The id is compared against each product constant in turn, and an unmatched id does nothing.
    /// The coin packs add 750, 2050 and 4750 coins.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(Constants.removeAdsInApp))
        {
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
            Debug.Log("Remove Ads Purchased");
        }
        else if (id.Equals(Constants.unlockAllLevelsInApp))
        {
            levelSelectionHandler.OnUnlockAllLevelsPurchased();

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
            Debug.Log("Unlock All Levels Purchased");
        }
        else if (id.Equals(Constants.unlockAllGunsInApp))
        {
            weaponSelectionHandler.OnUnlockAllGunsPurchased();

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Guns Purchased");
            Debug.Log("Unlock All Guns Purchased");
        }
        else if (id.Equals(Constants.coinPack1InApp))
        {
            HeaderFooter.Instance.TotalCoins += 750;

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack1 Purchased");
            Debug.Log("Coin Pack 1 Purchased");
        }
        else if (id.Equals(Constants.coinPack2InApp))
        {
            HeaderFooter.Instance.TotalCoins += 2050;

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack2 Purchased");
            Debug.Log("Coin Pack 2 Purchased");
        }
        else if (id.Equals(Constants.coinPack3InApp))
        {
            HeaderFooter.Instance.TotalCoins += 4750;

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack3 Purchased");
            Debug.Log("Coin Pack 3 Purchased");
        }
    }

    /// <summary>
    /// A failure is only logged, and no reward or button state changes.
    /// </summary>
    public void PurchaseFailed(string id) { Debug.Log("Purchase Failed " + id); }
}
