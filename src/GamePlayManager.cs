using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SingleSceneTemplate;

/// <summary>
/// class is used to manage the state of gameplay.
/// contains references to all the scripts and game objects
/// that are references throughout the gameplay script.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    #region Delegates
    public delegate void GamePlayBtnEvent(Button btn);
    public static event GamePlayBtnEvent OnGamePlayBtnEvent;

    public delegate void RestartEvent();
    public static event RestartEvent OnRestartEvent;

    public delegate void HomeBtnEvent();
    public static event HomeBtnEvent OnHomeBtnEvent;

    public delegate bool WrongEnemyKilled(GameObject killedGuy);
    public static event WrongEnemyKilled onWrongEnemyKilled;

    public delegate void StartGamePlay();
    public static event StartGamePlay OnStartGamePlay;
    #endregion
  
    #region Public Variables

    public bool ISDEBUGMODE; // For Testing//

    // references for calling methods in menu scripts
    public GamePlayUIManager _gamePlayUIManager;
    public LevelCompleteFail _levelFailScript;
    public LevelCompleteFail _levelCompleteScript;
    public HeaderFooter _headerFooterScript;
    public ObjectiveScreen _objectiveScript;
    public PauseScrene _pauseScript;

    // references for managing weapons
    public PlayerWeapons playerWeapons;

    //script references
    public InputControl inputControlHandler;
    public FPSPlayer fpsPlayerScript;
    public CnControls.SimpleJoystick simpleJoystick;

    //gameobject references
    public GameObject sniper3DFPSMain;
    public Transform _levelsArr;
    public Transform _playerTransforms;

    //Camera References
    public Camera[] cameras;

    // weapon Cam Transform
    public Vector3[] weaponCamPos;
    public Vector3[] weaponCamRot;

    // DayNight Materials
    public Material _daySkyBox;
    public Material _nightSkyBox;

    #endregion

    #region Public Hidden Variables
    [HideInInspector]
    public LevelScript _currentLevelScript;
    #endregion

    #region private variables
    bool isLevelEnd;
    string log;
    Coroutine bloodCo;
    public int currentLevelForDebug = 4;
    #endregion

    #region Default Unity Functions

    /// <summary>
    /// Order matters here. The economy is loaded first because the objective data and later lookups
    /// index its per-level arrays. SetGunAndItsSpecs sets SessionManager.isAssault in Awake, so
    /// GamePlayUIManager.Start sees it, since every Awake in the scene runs before any Start.
    /// </summary>
    void Awake()
    {
        // loading all the game economy
        EconomyManager.loadGameEconomy();

        // setting up player visible to the artist selected
        sniper3DFPSMain.transform.position = _playerTransforms.GetChild(SessionManager.currentLevelNumber).position;
        sniper3DFPSMain.transform.rotation = _playerTransforms.GetChild(SessionManager.currentLevelNumber).rotation;
        fpsPlayerScript.weaponCameraObj.SetActive(false); // setting up weapon - camera to off at start

        populateObjectiveScreenData(); // populating the data values of the objective screen

        // setting up objective and header screen IO
        _objectiveScript.gameObject.SetActive(true);
        _headerFooterScript.gameObject.SetActive(true);

        SetGunAndItsSpecs(); // set weapon specifications

        // Level index 0 is logged as "Level 1 Started".
        log = "Level " + (SessionManager.currentLevelNumber + 1) + " Started";
        PELDERIXAdSdkHelper.LogScreen(log);
    }

    /// <summary>
    /// These events are static and outlive this object, so every subscription here must be mirrored
    /// in OnDisable. Otherwise a reloaded scene would keep calling into a destroyed manager.
    /// </summary>
    void OnEnable()
    {
        #region FPSPlayer Callbacks
        FPSPlayer.OnHit += FPSPlayer_OnUpdateHealth;
        FPSPlayer.OnDie += FPSPlayer_OnDie;
        #endregion
        #region GamePlayUIManager Callbacks
        GamePlayUIManager.OnButtonDown += GamePlayUIManager_OnButtonDown;
        GamePlayUIManager.OnButtonUp += GamePlayUIManager_OnButtonUp;
        GamePlayUIManager.OnPauseBtnEvent += GamePlayUIManager_OnPauseBtnEvent; 
        #endregion
        #region LevelCompleteFail Callbacks
        LevelCompleteFail.OnLevelEndBtnEvent += LevelCompleteFail_OnLevelEndBtnEvent; 
        #endregion
        #region ObjectiveScreen Callbacks 
        ObjectiveScreen.onOBJbuttonclick += ObjectiveScreen_onOBJbuttonclick; 
        #endregion
        #region PauseScrene Callbacks
        PauseScrene.onPausebuttonclick += PauseScrene_onPausebuttonclick;
        #endregion
        #region InputControl Callbacks
        InputControl.GetHorizontalValue += InputControl_GetHorizontalValue;
        InputControl.GetVerticalValue += InputControl_GetVerticalValue;
        #endregion
        #region WeaponBehavior Callbacks
        WeaponBehavior.OnBulletsUpdate += WeaponBehavior_onBulletsUpdate;
        WeaponBehavior.OnFireFirstShot += WeaponBehavior_OnFireFirstShot;
        WeaponBehavior.OnFirstShotMissed += WeaponBehavior_OnFirstShotMissed;
        WeaponBehavior.BulletTimeEffect += WeaponBehavior_BulletTimeEffect;
        #endregion
        #region WeaponBehaviourExtention Callbacks
        WeaponBehaviourExtention.OnSetScopeImage += WeaponBehaviourExtention_OnSetScopeImage; 
        #endregion
        #region SliderController Callbacks
        IMICustomeSlider.SliderController.OnUpdateXFactor += SliderController_OnUpdateXFactor; 
        #endregion
        #region ChangeCrossHair Callbacks
        ChangeCrossHair.OnChangeCrossHair += ChangeCrossHair_OnChangeCrossHair; 
        #endregion
        #region CharacterDamage Callbacks
        CharacterDamage.lastEnemyDelegate += CharacterDamage_lastEnemyDelegate; 
        #endregion
    }

    void OnDisable()
    {
        #region FPSPlayer Callbacks
        FPSPlayer.OnHit -= FPSPlayer_OnUpdateHealth;
        FPSPlayer.OnDie -= FPSPlayer_OnDie;
        #endregion
        #region GamePlayUIManager Callbacks
        GamePlayUIManager.OnButtonDown -= GamePlayUIManager_OnButtonDown;
        GamePlayUIManager.OnButtonUp -= GamePlayUIManager_OnButtonUp;
        GamePlayUIManager.OnPauseBtnEvent -= GamePlayUIManager_OnPauseBtnEvent; 
        #endregion
        #region LevelCompleteFail Callbacks
        LevelCompleteFail.OnLevelEndBtnEvent -= LevelCompleteFail_OnLevelEndBtnEvent; 
        #endregion
        #region ObjectiveScreen Callbacks 
        ObjectiveScreen.onOBJbuttonclick -= ObjectiveScreen_onOBJbuttonclick; 
        #endregion
        #region PauseScrene Callbacks
        PauseScrene.onPausebuttonclick -= PauseScrene_onPausebuttonclick;
        #endregion
        #region InputControl Callbacks
        InputControl.GetHorizontalValue -= InputControl_GetHorizontalValue;
        InputControl.GetVerticalValue -= InputControl_GetVerticalValue;
        #endregion
        #region WeaponBehavior Callbacks
        WeaponBehavior.OnBulletsUpdate -= WeaponBehavior_onBulletsUpdate;
        WeaponBehavior.OnFireFirstShot -= WeaponBehavior_OnFireFirstShot;
        WeaponBehavior.OnFirstShotMissed -= WeaponBehavior_OnFirstShotMissed;
        WeaponBehavior.BulletTimeEffect -= WeaponBehavior_BulletTimeEffect;
        #endregion
        #region WeaponBehaviourExtention Callbacks
        WeaponBehaviourExtention.OnSetScopeImage -= WeaponBehaviourExtention_OnSetScopeImage; 
        #endregion
        #region SliderController Callbacks
        IMICustomeSlider.SliderController.OnUpdateXFactor -= SliderController_OnUpdateXFactor; 
        #endregion
        #region ChangeCrossHair Callbacks
        ChangeCrossHair.OnChangeCrossHair -= ChangeCrossHair_OnChangeCrossHair; 
        #endregion
        #region CharacterDamage Callbacks
        CharacterDamage.lastEnemyDelegate -= CharacterDamage_lastEnemyDelegate; 
        #endregion
    }


    float InputControl_GetVerticalValue()
    {
        return simpleJoystick.vVal; // getting the vertical value of the joystick and processing it in inputcontrol script
    }

    float InputControl_GetHorizontalValue()
    {
        return simpleJoystick.hVal;  // getting the horizontal value of the joystick and processing it in inputcontrol script
    }

    void Start()
    {
        startGamePlay(); // assigning different game object references and gameplayscript references
    }

    #endregion

    #region Input Button Down and Up Events
    void GamePlayUIManager_OnButtonDown(GameObject obj)
    {
        inputControlHandler.ButtonDown(obj); // call relevant function in the input control script
    }

    void GamePlayUIManager_OnButtonUp(GameObject obj)
    {
        inputControlHandler.ButtonUp(obj);  // call relevant function in the input control script
    }
    #endregion

    #region GamePlay UI Manager Event Functions
    /// <summary>
    /// With timeScale at 0, WaitForSeconds coroutines in this class stop advancing until resume
    /// sets it back to 1.
    /// </summary>
    void GamePlayUIManager_OnPauseBtnEvent()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        Time.timeScale = 0;  // pause the game
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
        _pauseScript.gpText.text = EconomyManager._objectiveTxts[SessionManager.currentLevelNumber];
        _pauseScript.gameObject.SetActive(true);
        PELDERIXAdSdkHelper.ShowAd(3);
    }
    #endregion

    #region Level Complete And Fail Event Functions
    /// <summary>
    /// All branches fall through to the score submit and the loading scene. The loading scene opens
    /// whatever loadingSceneIndex was set to.
    /// </summary>
    void LevelCompleteFail_OnLevelEndBtnEvent(Button btn)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        if (btn.CompareTag(Constants.TAG_BTN_LVLEND_RETRY))
        {
            SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlay; // loading gameplay scene "restart"
            SessionManager.LEVEL_END = false;
        }
        else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_HOME))
        {
            SessionManager.LEVEL_END = false;
            SessionManager.screenNo = 0; // switching to level selection
            SessionManager.shouldEnableLevelSelection = false;
            SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene; // loading game scene
            PELDERIXAdSdkHelper.ShowAd(1); //full screen
        }
        else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_NEXT))
        {
            SessionManager.LEVEL_END = false;
            SessionManager.screenNo = 1;
            SessionManager.currentLevelNumber = SessionManager.currentLevelNumber + 1;  // updating the level number

            // checking if last level then go to level 0
            if (SessionManager.currentLevelNumber > EconomyManager._killCountArr.Length - 1)
            {
                SessionManager.currentLevelNumber = 0;
            }
            SessionManager.shouldEnableLevelSelection = true;
            SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
            // loading next level
        }
        PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);
        SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
    }

    /// <summary>
    /// The next level is unlocked only when the current level is the highest unlocked one.
    /// timeScale is static and survives scene loads, so it is reset here in case this runs from a
    /// paused state.
    /// </summary>
    public void WatchVideoToSkipLevel()
    {
        if (SessionManager.currentLevelNumber == PlayerPrefs.GetInt(Constants.levelsUnlocked, 0))
            PlayerPrefs.SetInt(Constants.levelsUnlocked, SessionManager.currentLevelNumber + 1);

        Time.timeScale = 1f;
        SessionManager.LEVEL_END = false;
        SessionManager.currentLevelNumber++;  // updating the level number
        PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);
        // The level count is taken as _killCountArr.Length. With 10 levels, index 9 plus 1 wraps
        // to 0.
        if (SessionManager.currentLevelNumber > EconomyManager._killCountArr.Length - 1)
        {
            SessionManager.currentLevelNumber = 0;
        }
        SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlay;
        // loading next level
        SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
    }

    #endregion

    #region FPSPlayer Callbacks
    /// <summary>
    /// The value goes straight into Image.fillAmount. At 0 or below, the blood overlay is shown.
    /// </summary>
    void FPSPlayer_OnUpdateHealth(float val)
    {
        _gamePlayUIManager.UpdateHealthFiller(val);  // update the health bar ui appropriately

        if (val <= 0)
            _gamePlayUIManager.bloodImage.SetActive(true);//gameplayui
    }

    /// <summary>
    /// isLevelEnd makes the first end condition win. Later deaths, escapes or kills are ignored.
    /// </summary>
    void FPSPlayer_OnDie()
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.PLAYER_DEATH); // set the level fail hint text appropriately

            // cameras[1] is the weapon camera. SetGunAndItsSpecs positions the same index.
            cameras[1].enabled = false; // disabling the weapon camera

            StartCoroutine(LevelEndCR(2f, false)); // function to set levels complete and fail screen smoothly
        }
    }
    #endregion

    #region WeaponBehaviourExtention CallBacks
    void WeaponBehaviourExtention_OnSetScopeImage(bool val)
    {
        _gamePlayUIManager.zoomImage.SetActive(val);
    }
    #endregion

    #region SliderController CallBack
    void SliderController_OnUpdateXFactor(string str)
    {
        _gamePlayUIManager.UpdateText("ZoomFactor", str);// updating zoom text
    }
    #endregion

    #region ChangeCrossHair Callbacks
    void ChangeCrossHair_OnChangeCrossHair(bool isTarget)
    {
        _gamePlayUIManager.ChangeCrossHair(isTarget, fpsPlayerScript.zoomed);
    }
    #endregion

    #region Update KillCount Event
    /// <summary>
    /// This shows kills over the level's requirement, for example "3/5".
    /// </summary>
    void OnUpdateKillCount()
    {
        _gamePlayUIManager.UpdateText("Kills", _currentLevelScript.killCount.ToString()+"/"+ EconomyManager._killCountArr[SessionManager.currentLevelNumber].ToString());// updating killcount text (kills/total kills)
    }
    #endregion

    #region WeaponBehavior Callbacks
    void WeaponBehavior_OnFireFirstShot()
    {
        StartCoroutine(AlertEnvironment());
    }

    /// <summary>
    /// The alert is deferred to a later frame. The null check covers events that arrive after
    /// OnEnable but before startGamePlay assigns the level script.
    /// </summary>
    IEnumerator AlertEnvironment()
    {
        yield return new WaitForSeconds(0);
        if (_currentLevelScript != null)
        {
            _currentLevelScript.alertAllcharacters();
        }
    }
    #endregion

    #region Objective Screen Event Functions
    /// <summary>
    /// OnStartGamePlay listeners run while the objective screen is still active. The level starts
    /// only after the gameplay UI and weapon camera are on.
    /// </summary>
    void ObjectiveScreen_onOBJbuttonclick(Button btn)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        if (btn.CompareTag(Constants.TAG_BTN_OBJECTIVE_START))
        {
            if (OnStartGamePlay != null)
                OnStartGamePlay();

            _objectiveScript.gameObject.SetActive(false); //disable objective screen
            _headerFooterScript.gameObject.SetActive(false);//disable header and footer
            _gamePlayUIManager.gameObject.SetActive(true);//enable gameplayui
            fpsPlayerScript.weaponCameraObj.SetActive(true); // enable weapon camera

            _currentLevelScript.startGame();
            SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Play);
        }
    }
    #endregion

    #region WeaponBehavior Callbacks
    void WeaponBehavior_onBulletsUpdate(int totalBullets, int bulletsLeft)
    {
        _gamePlayUIManager.UpdateText("Ammo", bulletsLeft + "/" + totalBullets);// update the total bullets and the ui clip if the bullet is fired
    }
    #endregion

    #region CharacterDamage Callbacks
    public void S3DCharacterDamage_onDie(GameObject characterObj)
    {
        _currentLevelScript._characters.Remove(characterObj);
    }
    #endregion

    #region Pause Screne Event Functions
    void PauseScrene_onPausebuttonclick(Button btn)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        if (btn.CompareTag(Constants.TAG_BTN_PAUSE_RESUME))
        {
            Time.timeScale = 1;
            _pauseScript.gameObject.SetActive(false);
            SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.UnPause);
        }
        else if (btn.CompareTag(Constants.TAG_BTN_PAUSE_HOME))
        {
            SessionManager.LEVEL_END = false;
            SessionManager.screenNo = 0;// switching to level selection
            SessionManager.shouldEnableLevelSelection = false;
            SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene; // loading game scene
            // LoadScene finishes on a later frame, so the statements below still run in this
            // scene.
            SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
            // The kills of a level that is still running are added to the total only here.
            if (!isLevelEnd)
                HeaderFooter.Instance.TotalKills += _currentLevelScript.killCount;
            PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);
            SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
            // This persisted counter shows an ad on pause-home presses 1, 3, 5 and so on (count 0,
            // 2, 4).
            int count = PlayerPrefs.GetInt(Constants.showAdLevelPause, 0);
            if (count % 2 == 0)
            {
                PELDERIXAdSdkHelper.ShowAd(1);
            }
            count++;
            PlayerPrefs.SetInt(Constants.showAdLevelPause, count);
        }
        else if (btn.CompareTag(Constants.TAG_BTN_PAUSE_RESTART))
        {
            SessionManager.LEVEL_END = false;
            SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlay; // loading gameplay scene "restart"
            SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
            if (!isLevelEnd)
                HeaderFooter.Instance.TotalKills += _currentLevelScript.killCount;
            PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);
            SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
        }
    }
    #endregion

    #region Character and Vehicle Level Fail Conditions
    void CharacterBehaviour_OnCharacterEscaped(GameObject character)
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.CRIMINAL_ESCAPED); // change first line of level fail text

            StartCoroutine(LevelEndCR(3f, false)); // function to set levels complete and fail screen smoothly
        }
    }

    /// <summary>
    /// EnemyKillCountHelper is evaluated before the isLevelEnd check, so kills are still counted
    /// and shown after the level has already ended.
    /// </summary>
    public void CharacterDamage_OnCharacterDied()
    {
        if (EnemyKillCountHelper() && !isLevelEnd)
        {
            isLevelEnd = true;

            StartCoroutine(LevelEndCR(3f, true)); // function to set levels complete and fail screen smoothly
        }
    }

    void BurstTire_OnEnemyCarAccident()
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            StartCoroutine(LevelEndCR(3f, true)); // function to set levels complete and fail screen smoothly
        }
    }

    void SimpleVehicle_OnEnemyCarEscaped()
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.CRIMINAL_CAR_ESCAPED); // change first line of level fail text
            StartCoroutine(LevelEndCR(3f, false)); // function to set levels complete and fail screen smoothly
        }
    }

    /// <summary>
    /// This returns true once killCount reaches the level's required count. With a requirement of
    /// 5, kills 1 to 4 return false and kill 5 returns true.
    /// </summary>
    bool EnemyKillCountHelper()
    {
        _currentLevelScript.killCount++;  // update kill count
        OnUpdateKillCount(); // update gameplay UI

        // checking if the total kills needed for each level is completed or not
        if (_currentLevelScript.killCount < EconomyManager._killCountArr[SessionManager.currentLevelNumber])
            return false;

        return true;
    }
    #endregion

    #region Player Death On Sniper Rifle
    void OnPlayerDeath_Sniper()
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.SNIPER_DEATH); // set the level fail hint text appropriately

            SoundManager.PlayFX(SoundManager.FX.GlassBreak);
            _gamePlayUIManager.mirrorImage.SetActive(true);//gameplayui
            cameras[1].enabled = false; // disabling the weapon camera
            StartCoroutine(LevelEndCR(2f, false)); // function to set levels complete and fail screen smoothly
        }
    }
    #endregion

    #region Player Death On Assault Rifle
    public void OnPlayerDeath_AK()
    {
        if (!isLevelEnd)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.PLAYER_DEATH); // set the level fail hint text appropriately
            
            cameras[1].enabled = false; // disabling the weapon camera
            StartCoroutine(LevelEndCR(2f, false)); // function to set levels complete and fail screen smoothly
        }
    }
    #endregion

    #region WeaponBehavior Callbacks
    /// <summary>
    /// The music is paused for the alert clip's length, then resumed by UnPauseGP unless the level
    /// has ended. On hostage levels, the first missed shot fails the level.
    /// </summary>
    void WeaponBehavior_OnFirstShotMissed()
    {
        SoundManager.PlayFX(SoundManager.FX.Alert);
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
        StartCoroutine(UnPauseGP(SoundManager.Instance.alert.clip.length));
        //Hostage Level Call
        if (_currentLevelScript.isHostageLevel)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.WASTED_BULLET); // set the level fail hint text appropriately
            StartCoroutine(LevelEndCR(1.5f, false)); // function to set levels complete and fail screen smoothly
        }
    }
    #endregion

    #region CharacterDamage Callbacks
    /// <summary>
    /// This returns true only with an assault weapon (any gun index except 5) and when killCount
    /// equals the level's required count exactly.
    /// </summary>
    public bool CharacterDamage_lastEnemyDelegate()
    {
        if (!SessionManager.isAssault)
            return false; // only applicable when using snipers

        if (_currentLevelScript.killCount != EconomyManager._killCountArr[SessionManager.currentLevelNumber])
            return false; // only applicable for last bullet or for last kill

        return true;
    }
    #endregion

    #region WeaponBehavior Callbacks
    /// <summary>
    /// Bullet time starts only when exactly one kill remains (required 5, killCount 4) and the ray
    /// hit layer 13. It returns true only when it has taken over the shot. In that case the weapon
    /// is disabled, the player becomes invulnerable, and the UI and all cameras are hidden.
    /// </summary>
    bool WeaponBehavior_BulletTimeEffect(WeaponEffects weaponEffectsComponent,
                                                        WeaponBehavior weaponBehaviour,
                                                        RaycastHit hit,
                                                        GameObject BulletPrefab,
                                                        float damageAmt,
                                                        Vector3 directionArg,
                                                        Vector3 playerPos,
                                                        Transform myTransform,
                                                        bool isPlayer,
                                                        bool isExplosion)
    {
        if (_currentLevelScript.killCount != EconomyManager._killCountArr[SessionManager.currentLevelNumber] - 1)
            return false; // checking for last kill moment

        if (hit.collider.gameObject.layer != 13) //checking if the player has aimed at one of the collectible terrorist before taking the double kill
            return false;

        SoundManager.PlayFX(SoundManager.FX.Fire);
        weaponBehaviour.enabled = false;
        StartCoroutine(BulletTimeEffectCompleted(weaponBehaviour));

        _currentLevelScript.SlowDownEnvironment(); // slowing level objects

        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
        SoundManager.StopFX(SoundManager.FX.Alert);
        fpsPlayerScript.invulnerable = true;
        HideRequiredObjects(); // hide a few gameobjects when bullet is shot

        SessionManager.isSlowMotion = true;
        // setting up bullet parent
        GameObject bulletHolder = new GameObject("BulletHolder");
        bulletHolder.transform.rotation = BulletPrefab.transform.rotation;
        bulletHolder.transform.position = BulletPrefab.transform.position;
        BulletPrefab.transform.parent = bulletHolder.transform;
        BulletPrefab.SetActive(true);


        // setting up attributes for bullet flying
        BulletPrefab.GetComponent<Bullet>().SetAttributes(weaponEffectsComponent,
                                                          hit,
                                                          damageAmt,
                                                          directionArg,
                                                          playerPos,
                                                          myTransform,
                                                          isPlayer,
                                                          isExplosion);

        return true;

    }

    /// <summary>
    /// The muzzle flash is hidden after 0.4 s of scaled time.
    /// </summary>
    IEnumerator BulletTimeEffectCompleted(WeaponBehavior weaponBehaviour)
    {

        yield return new WaitForSeconds(0.4f);

        weaponBehaviour.muzzleFlash.gameObject.SetActive(false);
    }

    void HideRequiredObjects()
    {
        _gamePlayUIManager.gameObject.SetActive(false); // set gameplay UI false
        for (int i = 0; i < cameras.Length; i++)
            cameras[i].enabled = false; // hide all the cameras
    }
    #endregion

    IEnumerator UnPauseGP(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!isLevelEnd)
        {
            SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.UnPause);
        }
    }

    // COROUTINES//
    #region CO-ROUTINES
    IEnumerator updateGameplayUICR()
    {
        // This waits 0.1 s in scaled time.
        yield return new WaitForSeconds(0.1f); // waiting some frames for the weapon to update and spawn properly

        // updating the required text to the clip, and kill count
        _gamePlayUIManager.UpdateText("Ammo", fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsPerClip + "/" + fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsLeft);

        OnUpdateKillCount();
    }

    /// <summary>
    /// Every end path funnels through here. SessionManager.LEVEL_END is static and outlives the
    /// scene, so each exit button must reset it to false; otherwise the next level's end screen
    /// returns early. The delay uses scaled time, so a paused game postpones the end screen.
    /// </summary>
    IEnumerator LevelEndCR(float delay, bool isLevelComplete)
    {
        yield return new WaitForSeconds(delay);  // delay the level complete and fail screen by 'delay' seconds

        // Several end coroutines can be pending at once, for example a missed hostage shot
        // followed by a death, so only the first to finish shows a screen.
        if (SessionManager.LEVEL_END)
            yield break;

        SessionManager.LEVEL_END = true;

        // setting up sound for end of level
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
        SoundManager.StopFX(SoundManager.FX.Alert);
        SessionManager.isSlowMotion = false;

        // setting up level complete/fail screens
        if (!isLevelComplete)
        {
            _levelFailScript.gameObject.SetActive(true);
            _levelFailScript.showLevelFail();
            log = "Level " + (SessionManager.currentLevelNumber + 1) + " Failed";
        }
        else
        {
            _levelCompleteScript.gameObject.SetActive(true);
            _levelCompleteScript.showLevelComplete();
            log = "Level " + (SessionManager.currentLevelNumber + 1) + " Completed";
        }

        StartCoroutine(HideLevelData());

        // The counter persists in PlayerPrefs: 0 gives no ad, 1 shows an ad, 2 gives none, 3 shows
        // one. An ad appears on every second level end.
        int count = PlayerPrefs.GetInt(Constants.showAdLevelFailComplete, 0);
        if (count % 2 != 0)
            StartCoroutine(ShowAdWithDelay());
        count++;
        PlayerPrefs.SetInt(Constants.showAdLevelFailComplete, count);
        #region IronAdCode
        PELDERIXAdSdkHelper.LogScreen(log);
        #endregion
    }

    IEnumerator ShowAdWithDelay()
    {
        yield return new WaitForSeconds(1f);
        PELDERIXAdSdkHelper.ShowAd(2);
    }

    /// <summary>
    /// The level is deactivated one second after the end screen appears.
    /// </summary>
    IEnumerator HideLevelData()
    {
        yield return new WaitForSeconds(1f);
        _currentLevelScript.gameObject.SetActive(false); // hide the level data appropriately at end of the level

    }
    #endregion


    #region GamePlay Initialization Functions
    /// <summary>
    /// sets the gun specifications according to the gun selected at the gun shop
    /// </summary>
    public void SetGunAndItsSpecs()
    {
        // The gun index also indexes weaponCamPos and weaponCamRot, so both arrays need one entry
        // per gun. Index 5 is the only non-assault gun.
        playerWeapons.firstWeapon = SessionManager.currentSelectedGunIndex; // current weapon selected set for first weapon

        // is assault checker
        if (SessionManager.currentSelectedGunIndex == 5)
            SessionManager.isAssault = false;
        else
            SessionManager.isAssault = true;

        // weapon camera customization
        cameras[1].transform.localPosition = weaponCamPos[SessionManager.currentSelectedGunIndex];
        cameras[1].transform.localEulerAngles = weaponCamRot[SessionManager.currentSelectedGunIndex];
    }

    /// <summary>
    /// starts the gameplay and updates the GameplayUI appropriately
    /// </summary>
    void startGamePlay()
    {
        // Child order of _levelsArr must match level numbers, and each child must carry a
        // LevelScript. _playerTransforms follows the same indexing.
        _levelsArr.GetChild(SessionManager.currentLevelNumber).gameObject.SetActive(true); // setting up the appropriate level

        _currentLevelScript = _levelsArr.GetChild(SessionManager.currentLevelNumber).GetComponent<LevelScript>(); // getting level script reference

        LoadDayNightSettings(); // set up the level to day or night mode

        // This is started by name, so renaming the coroutine is not caught at compile time.
        StartCoroutine("updateGameplayUICR");// coroutine to update the required ui appropriately
    }

    /// <summary>
    /// populates the ObjectiveScreen Data with different values received from the json file (Use levels.xlsx file for changing the values for the different levels)
    /// </summary>
    void populateObjectiveScreenData()
    {
        ObjectiveScreenModel _objectiveScreenDataModel = new ObjectiveScreenModel();
        // Every EconomyManager array is indexed by the current level number.
        _objectiveScreenDataModel.objectiveTxt = EconomyManager._objectiveTxts[SessionManager.currentLevelNumber];
        _objectiveScreenDataModel.coins = EconomyManager._coinsArr[SessionManager.currentLevelNumber];
        _objectiveScreenDataModel.rewardXP = EconomyManager._xpArr[SessionManager.currentLevelNumber];
        _objectiveScript._dataModel = _objectiveScreenDataModel;
    }

    /// <summary>
    /// loads the day night mode according to the choice of the artist
    /// </summary>
    void LoadDayNightSettings()
    {
        // RenderSettings applies scene-wide, so this must run after the active level script is
        // known.
        if (_currentLevelScript.isDay)
        {
            RenderSettings.skybox = _daySkyBox;
            RenderSettings.ambientLight = new Color(0.7907115f, 0.8316922f, 0.9191176f, 1f);
        }
        else
        {
            RenderSettings.skybox = _nightSkyBox;
            RenderSettings.ambientLight = new Color(0.1323529f, 0.1323529f, 0.1323529f, 1f);
        }
    }

    #endregion
}
