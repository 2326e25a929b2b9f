// The host's part that Unity's scene files would hold: the three scenes' objects and references, no art.
using System;
using System.Collections.Generic;
using CnControls;
using IMICustomeSlider;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes' object trees in code: each builder creates GameObjects, adds components and
/// wires the references and button listeners that the scripts read from their fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys are the SceneNameEnum names, the same strings Host and LoadingScreen get from ToString;
    /// the loading scene holds only a LoadingScreen, whose Start loads the scene that
    /// SessionManager.loadingSceneIndex names.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders[Constants.SceneNameEnum.GameScene.ToString()] = BuildGameScene;
        SceneManager.builders[Constants.SceneNameEnum.LoadingScene.ToString()] = () => Add<LoadingScreen>("LoadingScreen", null);
        SceneManager.builders[Constants.SceneNameEnum.GamePlay.ToString()] = BuildGamePlay;
    }

    /// <summary>
    /// The parent is set before SetActive, so an inactive object already sits in its place in the
    /// tree; a new GameObject is active until told otherwise.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The listener hands the Button itself to the handler, so screens whose handlers take a Button
    /// can tell their buttons apart by the tag set here; the button's object becomes a child of the
    /// owner's.
    /// </summary>
    static GameObject Button(string name, Component owner, Action<Button> onClick, string tag = "Untagged")
    {
        Button button = Add<Button>(name, owner.transform);
        button.tag = tag;
        button.onClick.AddListener(() => onClick(button));
        return button.gameObject;
    }

    // buttons that pass their index, as the screens' onClick do
    static void Buttons(Component owner, Action<int> onClick, params string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            // Each lambda needs its own copy: capturing i, which is shared by every iteration,
            // would give all main menu buttons the index 4 once the loop ends.
            int index = i;
            Button(names[i], owner, b => onClick(index));
        }
    }

    /// <summary>
    /// Each scene builder calls this, so every scene gets its own SoundManager with six child
    /// AudioSources whose clips carry only a name and a length.
    /// </summary>
    static void AddSoundManager()
    {
        SoundManager sound = Add<SoundManager>("SoundManager", null);
        AudioSource Source(string name, float length)
        {
            AudioSource source = Add<AudioSource>(name, sound.transform);
            source.clip = new AudioClip { name = name, length = length };
            return source;
        }
        sound.buttonClick = Source("ButtonClickFX", 0.2f);
        sound.glassBreak = Source("GlassBreakFX", 1f);
        sound.alert = Source("AlertFX", 2f);
        sound.fire = Source("FireFX", 0.5f);
        sound.mainMenuMusic = Source("MainMenuMusic", 60f);
        sound.gamePlayMusic = Source("GamePlayMusic", 60f);
    }

    static HeaderFooter AddHeaderFooter(bool active)
    {
        HeaderFooter header = Add<HeaderFooter>("HeaderFooter", null, active);
        header._coinsText = Add<Text>("Coins", header.transform);
        header._killsText = Add<Text>("Kills", header.transform);
        return header;
    }

    /// <summary>
    /// The four menu screens start inactive and are reached only through GameManager's fields; each
    /// set of buttons is created in the index order its screen's handler reads.
    /// </summary>
    static void BuildGameScene()
    {
        GameManager manager = Add<GameManager>("GameManager", null);
        AddSoundManager();
        AddHeaderFooter(true);

        MainMenu mainMenu = manager._mainMenuObj = Add<MainMenu>("MainMenu", null, false);
        Buttons(mainMenu, mainMenu.OnButtonClick, "Play", "About", "Achievements", "Leaderboards");

        LevelSelection levels = manager._levelSelectionObj = Add<LevelSelection>("LevelSelection", null, false);
        // Level buttons pass 0 to 2, the zero-based numbers LevelSelection compares with
        // levelsUnlocked.
        Buttons(levels, levels.OnLevelClick, "Level1", "Level2", "Level3");
        Buttons(levels, levels.OnButtonClick, "LevelPlay", "LevelStore", "LevelBack");

        Store store = manager._storeObj = Add<Store>("Store", null, false);
        // Gun buttons pass 0 to 5: guns 0 to 2 must be bought (Store.soldGuns), and 5 is
        // SessionManager's default sniper.
        Buttons(store, store.OnGunClick, "Gun0", "Gun1", "Gun2", "Gun3", "Gun4", "Gun5");
        Buttons(store, store.OnButtonClick, "StorePlay", "StoreShop", "StoreBack");

        AboutUS about = manager._aboutUS = Add<AboutUS>("AboutUS", null, false);
        Buttons(about, about.OnButtonClick, "MoreApps", "AboutBack");

        // Holders for five inactive header slots and five footer slots, Header0 to Header4 and
        // Footer0 to Footer4.
        manager._screenSpecificHeader = Obj("ScreenHeader", null).transform;
        manager._screenSpecificFooter = Obj("ScreenFooter", null).transform;
        for (int i = 0; i < 5; i++)
        {
            Obj("Header" + i, manager._screenSpecificHeader, false);
            Obj("Footer" + i, manager._screenSpecificFooter, false);
        }

        // The ad helper gets the level selection and store screens and one button per purchase or
        // video action; only the first three purchase buttons are also kept in its fields.
        PELDERIXAdSdkHelper helper = Add<PELDERIXAdSdkHelper>("AdSdkHelper", null);
        helper.levelSelectionHandler = levels;
        helper.weaponSelectionHandler = store;
        helper.removeAdsButton = Button("RemoveAds", helper, b => helper.InAppPurchase(Constants.removeAdsInApp));
        helper.unlockAllLevelsButton = Button("UnlockAllLevels", helper, b => helper.InAppPurchase(Constants.unlockAllLevelsInApp));
        helper.unlockAllGunsButton = Button("UnlockAllGuns", helper, b => helper.InAppPurchase(Constants.unlockAllGunsInApp));
        Button("CoinPack1", helper, b => helper.InAppPurchase(Constants.coinPack1InApp));
        Button("CoinPack2", helper, b => helper.InAppPurchase(Constants.coinPack2InApp));
        Button("CoinPack3", helper, b => helper.InAppPurchase(Constants.coinPack3InApp));
        Button("WatchVideo", helper, b => helper.WatchVideoButtonClicked(0));
        Button("RateApp", helper, b => PELDERIXAdSdkHelper.RateApp());
    }

    /// <summary>
    /// Builds the shooting scene: GamePlayManager reaches every screen, the player, cameras,
    /// weapons and levels through its fields, and all screens start inactive.
    /// </summary>
    static void BuildGamePlay()
    {
        GamePlayManager manager = Add<GamePlayManager>("GamePlayManager", null);
        AddSoundManager();
        manager._headerFooterScript = AddHeaderFooter(false);
        PELDERIXAdSdkHelper helper = Add<PELDERIXAdSdkHelper>("AdSdkHelper", null);

        // gameplay UI
        GamePlayUIManager ui = manager._gamePlayUIManager = Add<GamePlayUIManager>("GamePlayUI", null, false);
        ui.clipText = Add<Text>("Ammo", ui.transform);
        ui.killCountText = Add<Text>("KillCount", ui.transform);
        ui.zoomFactorText = Add<Text>("ZoomFactor", ui.transform);
        ui.healthBarFiller = Add<Image>("Health", ui.transform);
        ui.sniperSpecificControls = Obj("SniperControls", ui.transform, false);
        ui.assaultSpecificControls = Obj("AssaultControls", ui.transform, false);
        ui.bloodImage = Obj("Blood", ui.transform, false);
        ui.mirrorImage = Obj("Mirror", ui.transform, false);
        ui.zoomImage = Obj("Scope", ui.transform, false);
        ui.defaultCrossHair = Obj("CrossHair", ui.transform);
        ui.enemyCrossHair = Obj("EnemyCrossHair", ui.transform, false);
        ui.zoomedEnemyCrossHair = Obj("ZoomedEnemyCrossHair", ui.transform, false);
        // A single click stands for a touch held and released: ButtonDown, then ButtonUp, each
        // with the button's own object.
        Button("Fire", ui, b => { ui.ButtonDown(b.gameObject); ui.ButtonUp(b.gameObject); });
        Button("Zoom", ui, b => { ui.ButtonDown(b.gameObject); ui.ButtonUp(b.gameObject); });
        Button("Pause", ui, b => ui.pauseButtonAction());
        manager.simpleJoystick = Add<SimpleJoystick>("Joystick", ui.transform);
        // The zoom slider lives under SniperControls, so it shows only with the sniper's controls,
        // and it drives the weapon camera assigned below.
        SliderController slider = Add<SliderController>("ZoomSlider", ui.sniperSpecificControls.transform);

        // screens
        ObjectiveScreen objective = manager._objectiveScript = Add<ObjectiveScreen>("Objective", null, false);
        objective._objectiveText = Add<Text>("ObjectiveText", objective.transform);
        objective._coinsText = Add<Text>("ObjectiveCoins", objective.transform);
        objective._xpText = Add<Text>("ObjectiveXP", objective.transform);
        Button("Start", objective, objective.OnButtonClick, Constants.TAG_BTN_OBJECTIVE_START);

        PauseScrene pause = manager._pauseScript = Add<PauseScrene>("PauseScreen", null, false);
        pause.gpText = Add<Text>("PauseObjective", pause.transform);
        Button("Resume", pause, pause.OnButtonClick, Constants.TAG_BTN_PAUSE_RESUME);
        Button("PauseHome", pause, pause.OnButtonClick, Constants.TAG_BTN_PAUSE_HOME);
        Button("PauseRestart", pause, pause.OnButtonClick, Constants.TAG_BTN_PAUSE_RESTART);

        // One LevelCompleteFail class serves both end screens; only the fail one gets a hint Text,
        // so the complete screen's txt_failHint stays null.
        LevelCompleteFail fail = manager._levelFailScript = Add<LevelCompleteFail>("LevelFail", null, false);
        fail.txt_failHint = Add<Text>("FailHint", fail.transform);
        Button("FailRetry", fail, fail.OnButtonClick, Constants.TAG_BTN_LVLEND_RETRY);
        Button("FailHome", fail, fail.OnButtonClick, Constants.TAG_BTN_LVLEND_HOME);
        // Skipping a failed level goes straight to the ad helper's video with 1, not through the
        // fail screen's event.
        Button("SkipLevel", fail, b => helper.WatchVideoButtonClicked(1));

        LevelCompleteFail complete = manager._levelCompleteScript = Add<LevelCompleteFail>("LevelComplete", null, false);
        Button("CompleteNext", complete, complete.OnButtonClick, Constants.TAG_BTN_LVLEND_NEXT);
        Button("CompleteRetry", complete, complete.OnButtonClick, Constants.TAG_BTN_LVLEND_RETRY);
        Button("CompleteHome", complete, complete.OnButtonClick, Constants.TAG_BTN_LVLEND_HOME);

        // player, cameras and weapons: Weapon5 is the scoped sniper
        FPSPlayer player = manager.fpsPlayerScript = Add<FPSPlayer>("Player", null);
        // InputControl and PlayerWeapons go on the player object itself, and the manager and
        // FPSPlayer share the same PlayerWeapons.
        manager.sniper3DFPSMain = player.gameObject;
        manager.inputControlHandler = player.gameObject.AddComponent<InputControl>();
        manager.playerWeapons = player.PlayerWeaponsComponent = player.gameObject.AddComponent<PlayerWeapons>();
        Camera weaponCamera = Add<Camera>("WeaponCamera", player.transform);
        manager.cameras = new[] { Add<Camera>("MainCamera", player.transform), weaponCamera };
        player.weaponCameraObj = weaponCamera.gameObject;
        // ChangeCrossHair reads this player's aimTarget on each Update, raising its event only
        // when aiming at layer 13 starts or stops.
        weaponCamera.gameObject.AddComponent<ChangeCrossHair>()._fpsPlayer = player;
        slider._weaponCamera = weaponCamera;
        // Six entries match the six weapons; weaponCamRot is left at zero, while weaponCamPos
        // moves 0.1 forward per weapon, so Weapon3's entry is (0, 1.6, 0.3).
        manager.weaponCamPos = new Vector3[6];
        manager.weaponCamRot = new Vector3[6];
        player.PlayerWeaponsComponent.weaponOrder = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            WeaponBehavior weapon = Add<WeaponBehavior>("Weapon" + i, weaponCamera.transform);
            weapon.muzzleFlash = Obj("MuzzleFlash" + i, weapon.transform).transform;
            weapon.muzzleFlash.localPosition = new Vector3(0f, 0f, 1f);
            // The chained assignment fills both the clip size and the rounds left: 5 for the
            // sniper, 30 for each other gun.
            weapon.bulletsPerClip = weapon.bulletsLeft = i == 5 ? 5 : 30;
            player.PlayerWeaponsComponent.weaponOrder[i] = weapon.gameObject;
            manager.weaponCamPos[i] = new Vector3(0f, 1.6f, 0.1f * i);
        }
        // Only the sniper gets WeaponBehaviourExtention, so scope events come from zooming with it
        // alone.
        player.PlayerWeaponsComponent.weaponOrder[5].AddComponent<WeaponBehaviourExtention>()._fpsPlayer = player;

        // levels: enemies on layer 13; level 2 holds a hostage, level 3 is at night
        manager._levelsArr = Obj("Levels", null).transform;
        manager._playerTransforms = Obj("PlayerSpawns", null).transform;
        string[][] characters = { new[] { "Enemy1a", "Enemy1b" }, new[] { "Enemy2a", "Hostage2" }, new[] { "Enemy3a", "Enemy3b", "Enemy3c" } };
        for (int i = 0; i < 3; i++)
        {
            LevelScript level = Add<LevelScript>("Level" + (i + 1), manager._levelsArr, false);
            // Index 1 (Level2) is the hostage level and index 2 (Level3) the only night one.
            level.isHostageLevel = i == 1;
            level.isDay = i != 2;
            level._characters = new List<GameObject>();
            // Level i's spawn point is at x = 100 × i, height 10: Spawn1 at 0, Spawn2 at 100,
            // Spawn3 at 200.
            Obj("Spawn" + (i + 1), manager._playerTransforms).transform.position = new Vector3(100f * i, 10f, 0f);
            for (int c = 0; c < characters[i].Length; c++)
            {
                GameObject character = Obj(characters[i][c], level.transform);
                // Names starting with Enemy get layer 13, the layer ChangeCrossHair treats as a
                // target; Hostage2 stays on 0.
                character.layer = characters[i][c].StartsWith("Enemy") ? 13 : 0;
                // Characters line up 10 apart from their level's x and 80 ahead, so Enemy3c stands
                // at (220, 0, 80).
                character.transform.position = new Vector3(100f * i + 10f * c, 0f, 80f);
                character.AddComponent<CharacterDamage>();
                character.AddComponent<Collider>();
                // Animators start disabled; LevelScript.startGame enables those of all the level's
                // characters at once.
                character.AddComponent<Animator>().enabled = false;
                level._characters.Add(character);
            }
        }
        manager._daySkyBox = new Material("DaySky");
        manager._nightSkyBox = new Material("NightSky");
    }
}
