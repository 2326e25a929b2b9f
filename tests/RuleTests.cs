/*
 * Checks the branches that play rests on. They cover locks on levels and guns, the wrap after the
 * last level, how often ads show, retry and home after a fail, unpaid purchases, misses and kills
 * that must not end a level, and the player's protection while the last bullet flies. CountOf
 * counts how often a message appears in the log.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

// the rules, branches and error paths that play rests on
public class RuleTests : GameTest
{
    [Fact]
    public void LevelsAndSoldGunsAreLockedUntilUnlockedOrOwned()
    {
        // Before any unlock, only level index 0 and the default gun 5 are usable, so these presses
        // change nothing. An unlocked-level value of 1 then opens Level2 but not Level3, and
        // owning gun 1 lets it be chosen.
        Run("click Play", "click Level2", "click LevelStore", "click Gun1");
        Assert.Equal(0, SessionManager.currentLevelNumber);
        Assert.Equal(5, SessionManager.currentSelectedGunIndex);
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 1);
        PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + "1", 1);
        Run("click Gun1", "click StoreBack", "click Level2", "click Level3");
        Assert.Equal(1, SessionManager.currentLevelNumber);
        Assert.Equal(1, SessionManager.currentSelectedGunIndex);
    }

    [Fact]
    public void TheLastLevelIsPlayedAtNightAndNextWrapsToLevelOne()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 2);
        StartLevel(3);
        Assert.Equal("NightSky", RenderSettings.skybox.name);
        // With three levels, Next after the last one (index 2) goes back to index 0.
        Run("send GamePlayManager BurstTire_OnEnemyCarAccident", "wait 3.1", "click CompleteNext", "wait 0.1");
        Assert.Equal(0, SessionManager.currentLevelNumber);
    }

    [Fact]
    public void PauseHomeShowsAnAdEveryOtherTime()
    {
        for (int i = 0; i < 3; i++)
        {
            StartLevel(1);
            Run("click Pause", "click PauseHome", "wait 0.1");
        }
        // Of three trips home, two are expected to show the ad with index 1, the first and the
        // third under an every-other rule.
        Assert.Equal(2, CountOf("interstitial 1"));
    }

    [Fact]
    public void LevelEndsShowAnAdEveryOtherTime()
    {
        StartLevel(1);
        for (int i = 0; i < 3; i++)
            Run("send GamePlayManager SimpleVehicle_OnEnemyCarEscaped", "wait 4.2", "click FailRetry", "wait 0.1", "click Start");
        // Of three fails from a car escape, only one is expected to bring the ad with index 2.
        Assert.Equal(1, CountOf("interstitial 2"));
    }

    [Fact]
    public void RetryReplaysTheLevelAndHomeKeepsTheKillsWithAnAd()
    {
        StartLevel(1);
        Run("send Player ApplyDamage 100", "wait 2.1", "click FailRetry", "wait 0.1");
        Assert.True(Scene == "GamePlay" && Active("Objective") && Active("Level1"));
        Run("click Start", "wait 0.1");
        Shoot("Enemy1a");
        Run("send Player ApplyDamage 100", "wait 2.1", "click FailHome", "wait 0.1");
        Assert.True(Scene == "GameScene" && Active("MainMenu"));
        Assert.Equal("1", Text("Kills"));
        Assert.Equal(1, CountOf("interstitial 1"));
    }

    [Fact]
    public void AnUnpaidPurchaseGivesNothing()
    {
        Run("click RemoveAds", "click UnlockAllLevels", "click UnlockAllGuns", "click CoinPack3");
        Assert.Contains("Purchase Failed " + Constants.removeAdsInApp, Log);
        Assert.True(Active("RemoveAds") && Active("UnlockAllLevels") && Active("UnlockAllGuns"));
        Assert.Equal("0", Text("Coins"));
        // The constructor cleared PlayerPrefs and set answerPaid to false, so every purchase is
        // refused and nothing is saved.
        Assert.Empty(PlayerPrefs.values);
    }

    [Fact]
    public void AFirstMissWithoutAHostageDoesNotFailTheLevel()
    {
        StartLevel(1);
        Shoot("Spawn1");
        // Level 1 is not a hostage level, so a first miss is expected only to stop the music for
        // under three seconds.
        Assert.False(Playing("GamePlayMusic"));
        Run("wait 3");
        Assert.True(Playing("GamePlayMusic"));
        Assert.False(Active("LevelFail"));
    }

    [Fact]
    public void KillsShortOfTheTargetDoNotCompleteTheLevel()
    {
        StartLevel(1);
        Shoot("Enemy1a");
        Run("wait 4");
        Assert.False(Active("LevelComplete"));
    }

    [Fact]
    public void NoHitIsTakenWhileTheBulletFlies()
    {
        StartLevel(1);
        Shoot("Enemy1a");
        Shoot("Enemy1b");
        Run("send Player ApplyDamage 100", "wait 3");
        // The 100 damage sent during bullet time is expected to be ignored: fillAmount keeps the
        // Image's starting value of 1, and no fail screen shows.
        Assert.Equal(1f, Get<UnityEngine.UI.Image>("Health").fillAmount);
        Assert.False(Active("LevelFail"));
    }

    int CountOf(string text)
    {
        // Splitting on the text gives one more piece than it has matches; a log with two matches
        // splits into three pieces, giving 2.
        return Log.Split(text).Length - 1;
    }
}
