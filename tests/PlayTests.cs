/*
 * Plays each feature from start to end through the host's commands. Each test checks what a player
 * would see: which named objects are active, texts, audio, scene names, saved preferences and
 * messages in the log. Many steps end in a wait because the game reacts on later frames or after
 * timers, and the waits are sized to the delays these tests expect.
 */
using System.Linq;
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

// one test for each thing the game offers, run from the start as a player runs it
public class PlayTests : GameTest
{
    /// <summary>
    /// The constructor has already started the host once. This test sets the time scale to 0 and
    /// the screen number to 3, then starts the host again, and expects the menu to restore a time
    /// scale of 1 and open screen 3, the About screen with its own header and footer.
    /// </summary>
    [Fact]
    public void OpeningTheMenuShowsTheScreenOfTheSession()
    {
        Time.timeScale = 0f;
        SessionManager.screenNo = 3;
        Host.Start();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, SessionManager.totalLevels);
        Assert.True(Playing("MainMenuMusic"));
        Assert.True(Active("AboutUS") && Active("Header3") && Active("Footer3"));
        Assert.False(Active("Header0") || Active("MainMenu"));
    }

    [Fact]
    public void MainMenuOpensItsScreensAndTheGamesService()
    {
        Run("click Achievements", "click Leaderboards", "click About");
        // The games-service screens are checked only by the messages they write to the log.
        Assert.Contains("Social: achievements shown", Log);
        Assert.Contains("Social: leaderboards shown", Log);
        Assert.True(Active("AboutUS") && Active("Header3"));
        Run("click AboutBack", "click Play");
        Assert.True(Active("LevelSelection") && Active("Header1"));
        Assert.False(Active("MainMenu"));
    }

    [Fact]
    public void LevelSelectionPlaysTheChosenLevelThroughTheLoadingScene()
    {
        // An unlocked-level value of 1 makes Level2 selectable; RuleTests shows it stays locked at
        // the default of 0.
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 1);
        Run("click Play", "click LevelStore");
        Assert.True(Active("Store"));
        Run("click StoreBack", "click LevelBack");
        Assert.True(Active("MainMenu"));
        // The first short wait reaches the loading scene, whose LoadingScreen asks for the scene
        // that SessionManager.loadingSceneIndex names; the second wait reaches the gameplay scene.
        Run("click Play", "click Level2", "click LevelPlay", "wait 0.02");
        Assert.Equal("LoadingScene", Scene);
        Run("wait 0.02");
        Assert.Equal("GamePlay", Scene);
        Assert.True(Active("Level2"));
        Assert.False(Active("Level1"));
    }

    [Fact]
    public void StoreChoosesTheGunThatIsPlayed()
    {
        // Gun0 is not owned after the reset, so pressing it only logs a refusal. Gun3 is taken,
        // and a level played with it shows the assault controls and a 30/30 clip instead of the
        // default gun's 5.
        Run("click Play", "click LevelStore", "click Gun0", "click Gun3", "click StorePlay", "wait 0.5", "click Start", "wait 0.2");
        Assert.Contains("Gun 0 is not owned", Log);
        Assert.Equal(3, SessionManager.currentSelectedGunIndex);
        Assert.True(Active("Weapon3") && Active("AssaultControls"));
        Assert.Equal("30/30", Text("Ammo"));
    }

    [Fact]
    public void AboutUsOpensMoreAppsAndGoesBack()
    {
        Run("click About", "click MoreApps", "click AboutBack");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.MoreFunURL(), Log);
        Assert.True(Active("MainMenu") && Active("Header0"));
        Assert.False(Active("AboutUS"));
    }

    [Fact]
    public void StartingALevelSetsUpTheObjectivePlayerGunAndLevel()
    {
        OpenLevel(1);
        Run("wait 0.2");
        Assert.Equal("Take out the two armed guards at the gate.", Text("ObjectiveText"));
        Assert.Equal("100", Text("ObjectiveCoins"));
        Assert.Equal("50", Text("ObjectiveXP"));
        Assert.True(Active("HeaderFooter") && Active("Level1"));
        // The player is expected at Spawn1, and the weapon camera at entry 5 of weaponCamPos,
        // which matches the gun index 5 the constructor selects. Positions are compared as strings
        // through ToString.
        Assert.Equal(Find("Spawn1").transform.position.ToString(), Find("Player").transform.position.ToString());
        Assert.Equal(Find("GamePlayManager").GetComponent<GamePlayManager>().weaponCamPos[5].ToString(),
            Find("WeaponCamera").transform.localPosition.ToString());
        Assert.Equal("DaySky", RenderSettings.skybox.name);
        // 5/5 is the weapon's default clip before any shot; 0/2 counts kills against level 1's two
        // enemies.
        Assert.Equal("5/5", Text("Ammo"));
        Assert.Equal("0/2", Text("KillCount"));
        Assert.Contains("ConsoliAds: Level 1 Started", Log);
    }

    [Fact]
    public void ObjectiveStartBeginsTheLevel()
    {
        StartLevel(1);
        Assert.False(Active("Objective") || Active("HeaderFooter"));
        Assert.True(Active("GamePlayUI") && Active("WeaponCamera") && Active("SniperControls"));
        // Start is expected to enable the enemies' animators, which is what LevelScript.startGame
        // does for every listed character.
        Assert.True(Get<Animator>("Enemy1a").enabled && Get<Animator>("Enemy1b").enabled);
        Assert.True(Playing("GamePlayMusic"));
    }

    [Fact]
    public void JoystickMovesThePlayerAndButtonsReachTheInput()
    {
        StartLevel(1);
        float z = Find("Player").transform.position.z;
        // OnDrag 0 1 gives a full forward axis. At FPSPlayer's walkSpeed of 4, one second moves
        // the player about 4 units along z, and the range allows for frame timing.
        Run("send Joystick OnDrag 0 1", "wait 1", "send Joystick OnPointerUp", "wait 0.1");
        Assert.InRange(Find("Player").transform.position.z - z, 3.5f, 4.5f);
        // Zoom toggles FPSPlayer.zoomed when pressed. Fire only flags the press, so the wait lets
        // the weapon fire, which takes bulletsLeft from 5 to 4.
        Run("click Zoom", "click Fire", "wait 0.1");
        Assert.True(Get<FPSPlayer>("Player").zoomed);
        Assert.Equal("4/5", Text("Ammo"));
    }

    [Fact]
    public void AFirstMissAlertsAndFailsAHostageLevel()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 1);
        StartLevel(2);
        // Spawn2 is aimed at as a spot without CharacterDamage, so this first shot takes the miss
        // branch of Fire. On this hostage level the miss is expected to alert the enemies, which
        // sets the Alert bool as LevelScript.alertAllcharacters does, and to fail the level within
        // 1.5 seconds with the wasted-bullet hint.
        Shoot("Spawn2");
        Assert.Equal("4/5", Text("Ammo"));
        Assert.True(Get<Animator>("Enemy2a").GetBool("Alert"));
        Assert.True(Playing("AlertFX"));
        Run("wait 1.5");
        Assert.True(Active("LevelFail"));
        Assert.Equal(Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.WASTED_BULLET), Text("FailHint"));
    }

    [Fact]
    public void KillsCountUpToTheTargetThatCompletesTheLevel()
    {
        StartLevel(1);
        // A non-final hit deals damage 100 against hitPoints 100, so the enemy drops to 0 and is
        // deactivated at once. The test also expects it to be removed from the level's character
        // list, leaving one.
        Shoot("Enemy1a");
        Assert.False(Active("Enemy1a"));
        Assert.Equal("1/2", Text("KillCount"));
        Assert.Single(Get<LevelScript>("Level1")._characters);
        Shoot("Enemy1b");
        // The completion screen is expected after the last kill, but not within 3.5 seconds; it
        // should be there by 4.5.
        Run("wait 3.5");
        Assert.False(Active("LevelComplete"));
        Run("wait 1");
        Assert.True(Active("LevelComplete"));
        Assert.Contains("ConsoliAds: Level 1 Completed", Log);
    }

    [Fact]
    public void TheLastKillFliesAsABulletInSlowMotion()
    {
        StartLevel(1);
        Shoot("Enemy1a");
        // The last kill is expected to go through the bullet-time handler instead of damaging at
        // once. The UI and cameras switch off, slow motion is on, and the bullet is shown flying
        // while the enemy stays alive, its animator at LevelScript.SlowDownEnvironment's speed of
        // 0.1.
        Shoot("Enemy1b");
        Assert.False(Active("GamePlayUI"));
        Assert.All(Get<GamePlayManager>("GamePlayManager").cameras, c => Assert.False(c.enabled));
        Assert.True(SessionManager.isSlowMotion && Active("Bullet") && Active("Enemy1b"));
        Assert.Equal(0.1f, Get<Animator>("Enemy1b").speed);
        // Bullet applies its damage once its flown time reaches flightTime, which is 1 by default,
        // and the test expects that within this wait.
        Run("wait 1");
        Assert.False(Active("Enemy1b"));
        Run("wait 3");
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void HitsLowerTheHealthBarAndDeathFailsTheLevel()
    {
        StartLevel(1);
        // 40 damage leaves 60 of 100 hit points, so OnHit reports 0.6 for the bar. The next 70
        // would go below 0; Math.Max holds the value at 0, which raises OnDie and, after the wait,
        // shows blood and the death hint.
        Run("send Player ApplyDamage 40");
        Assert.Equal(0.6f, Get<UnityEngine.UI.Image>("Health").fillAmount, 3);
        Assert.False(Active("Blood"));
        Run("send Player ApplyDamage 70", "wait 2.1");
        Assert.True(Active("Blood") && Active("LevelFail"));
        Assert.Equal(Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.PLAYER_DEATH), Text("FailHint"));
    }

    [Fact]
    public void ZoomShowsTheScopeZoomFactorAndCrossHairs()
    {
        StartLevel(1);
        // ChangeCrossHair compares the aim target's layer with 13 only in its Update, so each new
        // aim needs a wait before the crosshair changes.
        Run("send Player AimAt Enemy1a", "wait 0.1");
        Assert.True(Active("EnemyCrossHair"));
        Assert.False(Active("CrossHair"));
        Run("send Player AimAt Spawn1", "wait 0.1");
        Assert.True(Active("CrossHair"));
        // A slider value of 0.5 gives a zoom of 1 + 0.5 × 7 = 4.5, so the field of view becomes 60
        // / 4.5 and the label reads 4.5x. Zoomed aim at an enemy replaces both plain crosshairs
        // with the zoomed one.
        Run("click Zoom", "wait 0.1", "send ZoomSlider OnValueChanged 0.5", "send Player AimAt Enemy1a", "wait 0.1");
        Assert.True(Active("Scope") && Active("ZoomedEnemyCrossHair"));
        Assert.False(Active("CrossHair") || Active("EnemyCrossHair"));
        Assert.Equal("4.5x", Text("ZoomFactor"));
        Run("click Zoom", "wait 0.1");
        Assert.False(Active("Scope"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumesRestartsOrGoesHome()
    {
        StartLevel(1);
        // Pausing is expected to stop time and music and show the interstitial with index 3, while
        // Resume puts both back.
        Run("click Pause", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Playing("GamePlayMusic"));
        Assert.Equal("Take out the two armed guards at the gate.", Text("PauseObjective"));
        Assert.Contains("ConsoliAds: interstitial 3", Log);
        Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Playing("GamePlayMusic"));
        Run("click Pause", "click PauseRestart", "wait 0.1");
        Assert.True(Scene == "GamePlay" && Active("Objective"));
        Run("click Start", "wait 0.2");
        Shoot("Enemy1a");
        // Home leaves for the menu scene, reporting the one kill made to the leaderboard and
        // showing the interstitial with index 1.
        Run("click Pause", "click PauseHome", "wait 0.1");
        Assert.True(Scene == "GameScene" && Active("MainMenu"));
        Assert.Equal("1", Text("Kills"));
        Assert.Contains("Social: score 1 to leaderboard_total_kills", Log);
        Assert.Contains("ConsoliAds: interstitial 1", Log);
    }

    [Fact]
    public void CompletingALevelPaysUnlocksAndNextOpensTheNextLevel()
    {
        StartLevel(1);
        Shoot("Enemy1a");
        Shoot("Enemy1b");
        // The wait outlasts the delay before the completion screen. Level 1 is expected to pay 100
        // coins, count 2 kills, raise the unlocked-level value to 1 and make index 1 the current
        // level.
        Run("wait 4.5", "click CompleteNext", "wait 0.1");
        Assert.True(Scene == "GameScene" && Active("LevelSelection"));
        Assert.Equal(1, SessionManager.currentLevelNumber);
        Assert.Equal("100", Text("Coins"));
        Assert.Equal("2", Text("Kills"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.levelsUnlocked, 0));
    }

    [Fact]
    public void TheLevelsOtherScriptsEndIt()
    {
        // Each entry names a message that the level's other scripts send, the screen it should
        // bring up and the hint shown; the hint is blank for the car-accident win.
        var ends = new[] {
            ("OnPlayerDeath_Sniper", "Mirror", Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.SNIPER_DEATH)),
            ("CharacterBehaviour_OnCharacterEscaped Enemy1a", "LevelFail", Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.CRIMINAL_ESCAPED)),
            ("SimpleVehicle_OnEnemyCarEscaped", "LevelFail", Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.CRIMINAL_CAR_ESCAPED)),
            ("BurstTire_OnEnemyCarAccident", "LevelComplete", "") };
        StartLevel(1);
        foreach (var (message, shown, hint) in ends)
        {
            Run("send GamePlayManager " + message, "wait 3.1");
            Assert.True(Active(shown), message);
            Assert.Equal(hint, Text("FailHint"));
            // Both retry buttons are pressed, one for each result screen, before the level is
            // started again for the next message.
            Run("click FailRetry", "click CompleteRetry", "wait 0.1", "click Start", "wait 0.1");
        }
    }

    [Fact]
    public void RewardedVideosGiveCoinsAndSkipTheLevel()
    {
        Run("click WatchVideo");
        Assert.Equal("50", Text("Coins"));
        // A rewarded video counts as watched here and gives 50 coins. After dying on level 1, Skip
        // Level is expected to unlock and load level 2.
        Run("click Play", "click LevelPlay", "wait 0.5", "click Start", "wait 0.1", "send Player ApplyDamage 100", "wait 2.1", "click SkipLevel", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.levelsUnlocked, 0));
        Assert.True(Scene == "GamePlay" && Active("Level2"));
    }

    [Fact]
    public void PaidPurchasesGiveWhatTheyNameAndHideTheirButtons()
    {
        PELDERIXInAppPurchases.answerPaid = true;
        // With paid answers every purchase succeeds: ads are removed, levels unlock up to index 2
        // of the three, guns 0 to 2 become owned and the coin packs add up to the shown total.
        Run("click RemoveAds", "click UnlockAllLevels", "click UnlockAllGuns", "click CoinPack1", "click CoinPack2", "click CoinPack3");
        Assert.False(Active("RemoveAds"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.removeAds, 0));
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.levelsUnlocked, 0));
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + i, 0)));
        Assert.Equal("7550", Text("Coins"));
        // Starting again reads the saved values, so the bought buttons are expected to stay
        // hidden.
        Host.Start();
        Assert.False(Active("RemoveAds") || Active("UnlockAllLevels") || Active("UnlockAllGuns"));
    }

    [Fact]
    public void RemovedAdsShowNoInterstitial()
    {
        PlayerPrefs.SetInt(Constants.removeAds, 1);
        StartLevel(1);
        Run("click Pause", "click PauseHome", "wait 0.1");
        // ConsoliPELDERIXUtills.showAd skips interstitials once the removeAds value is 1, so no
        // interstitial line is expected in the log.
        Assert.DoesNotContain("interstitial", Log);
    }

    [Fact]
    public void RateAppOpensTheRateAddress()
    {
        Run("click RateApp");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), Log);
    }
}
