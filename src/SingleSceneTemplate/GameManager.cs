/*
 * Drives the single-scene menu by showing one panel at a time according to the static
 * SessionManager.screenNo, together with the matching header and footer child. It subscribes to
 * the static button events raised by the menu, level selection, store, about and gameplay panels.
 * Each navigation handler sets screenNo and then calls ShowScreen. The play buttons set the
 * loading target and load the loading scene. Gameplay end, restart and home events all load the
 * loading scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace SingleSceneTemplate
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// These panels are switched on and off by ShowScreen according to screenNo.
        /// </summary>
        public MainMenu _mainMenuObj;
        public LevelSelection _levelSelectionObj;
        public Store _storeObj;
        public AboutUS _aboutUS;
        public GamePlayManager _gamePlayManagerObj;

        /// <summary>
        /// Child i of the header and of the footer belongs to screen number i, so each needs at
        /// least five children for cases 0 to 4.
        /// </summary>
        public Transform _screenSpecificHeader;
        public Transform _screenSpecificFooter;

        /// <summary>
        /// The events are static, so every subscription here is removed in OnDisable to stop
        /// callbacks into a disabled or destroyed manager.
        /// </summary>
        private void OnEnable()
        {
            MainMenu.onMMbuttonclick += MainMenu_onMMbuttonclick;
            LevelSelection.onLSbuttonclick += LevelSelection_onLSbuttonclick;
            Store.onSTbuttonclick += Store_onSTbuttonclick;
            AboutUS.onAUbuttonclick += AboutUS_onAUbuttonclick;
            GamePlayManager.OnGamePlayBtnEvent += GamePlayManager_OnGamePlayBtnEvent;
            GamePlayManager.OnRestartEvent += GamePlayManager_OnRestartEvent;
            GamePlayManager.OnHomeBtnEvent += GamePlayManager_OnHomeBtnEvent;
        }

        private void OnDisable()
        {
            MainMenu.onMMbuttonclick -= MainMenu_onMMbuttonclick;
            LevelSelection.onLSbuttonclick -= LevelSelection_onLSbuttonclick;
            Store.onSTbuttonclick -= Store_onSTbuttonclick;
            AboutUS.onAUbuttonclick -= AboutUS_onAUbuttonclick;
            GamePlayManager.OnGamePlayBtnEvent -= GamePlayManager_OnGamePlayBtnEvent;
            GamePlayManager.OnRestartEvent -= GamePlayManager_OnRestartEvent;
            GamePlayManager.OnHomeBtnEvent -= GamePlayManager_OnHomeBtnEvent;
        }

        private void Start()
        {
            // Sets normal game speed whatever value an earlier scene left behind.
            Time.timeScale = 1.0f;
            // The economy is loaded before any screen is shown.
            EconomyManager.loadGameEconomy();

            SoundManager.SetMusic(SoundManager.Music.MainMenu, SoundManager.MusicState.Play);

            // screenNo is static, so it keeps its value across scene loads, and returning to this
            // scene reopens the last screen set.
            ShowScreen();
        }

        void ShowScreen()
        {
            // Each case deactivates only some other panels. For example, case 2 hides level
            // selection and shows the store, leaving the others as they are. Values outside 0 to 4
            // change nothing.
            switch (SessionManager.screenNo)
            {
                case 0:
                    _aboutUS.gameObject.SetActive(false);
                    _levelSelectionObj.gameObject.SetActive(false);
                    _mainMenuObj.gameObject.SetActive(true);

                    // Clearing every child first leaves exactly the one header and one footer
                    // child for this screen active.
                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(0).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(0).gameObject.SetActive(true);
                    break;
                case 1:
                    _mainMenuObj.gameObject.SetActive(false);
                    _storeObj.gameObject.SetActive(false);
                    _levelSelectionObj.gameObject.SetActive(true);

                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(1).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(1).gameObject.SetActive(true);
                    break;
                case 2:
                    _levelSelectionObj.gameObject.SetActive(false);
                    _storeObj.gameObject.SetActive(true);

                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(2).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(2).gameObject.SetActive(true);
                    break;
                case 3:
                    _aboutUS.gameObject.SetActive(true);

                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(3).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(3).gameObject.SetActive(true);
                    break;
                case 4:
                    _gamePlayManagerObj.gameObject.SetActive(true);

                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(4).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(4).gameObject.SetActive(true);
                    break;
            }
        }

        void DisableAllSpecificScreenHeaderFooter()
        {
            for (int i = 0; i < _screenSpecificHeader.childCount; i++)
            {
                _screenSpecificHeader.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < _screenSpecificFooter.childCount; i++)
            {
                _screenSpecificFooter.GetChild(i).gameObject.SetActive(false);
            }
        }

        //=======================================================
        void MainMenu_onMMbuttonclick(int index)
        {
            // Main menu index 0 opens level selection and 1 opens the about screen. Index 2 shows
            // achievements and 3 shows leaderboards, and neither changes screenNo.
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            switch (index)
            {
                case 0:
                    SessionManager.screenNo = 1;
                    ShowScreen();
                    break;
                case 1:
                    SessionManager.screenNo = 3;
                    ShowScreen();
                    break;
                case 2:
                    PELDERIXAdSdkHelper.ShowAchievements();
                    break;
                case 3:
                    PELDERIXAdSdkHelper.ShowLeaderboards();
                    break;
            }
        }

        void LevelSelection_onLSbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            switch (index)
            {
                case 0:
                    // Records the target scene before switching to the loading scene.
                    SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlay;
                    SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
                    break;
                case 1:
                    // Index 1 opens the store, and index 2 returns to the main menu.
                    SessionManager.screenNo = 2;
                    ShowScreen();
                    break;
                case 2:
                    SessionManager.screenNo = 0;
                    ShowScreen();
                    break;
            }
        }

        void Store_onSTbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            // Index 0 starts gameplay like level selection does. Index 1 shows the store again,
            // and index 2 returns to level selection.
            switch (index)
            {
                case 0:
                    SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlay;
                    SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
                    break;
                case 1:
                    SessionManager.screenNo = 2;
                    ShowScreen();
                    break;
                case 2:
                    SessionManager.screenNo = 1;
                    ShowScreen();
                    break;
            }
        }

        void AboutUS_onAUbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            // Index 0 opens the more-apps link, and index 1 returns to the main menu.
            switch (index)
            {
                case 0:
                    PELDERIXAdSdkHelper.MoreApps();
                    break;
                case 1:
                    SessionManager.screenNo = 0;
                    ShowScreen();
                    break;
            }
        }

        #region GamePlay
        void GamePlayManager_OnGamePlayBtnEvent(Button btn)
        {
            // Retry, home and next all load the loading scene without setting loadingSceneIndex
            // here, so the target is whatever SessionManager already holds. A button with none of
            // these tags does nothing.
            if (btn.CompareTag(Constants.TAG_BTN_LVLEND_RETRY))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
            else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_HOME))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
            else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_NEXT))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
        }

        void GamePlayManager_OnRestartEvent()
        {
            // Restart and home take the same path as the level-end buttons.
            SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
        }

        void GamePlayManager_OnHomeBtnEvent()
        {
            SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
        }
        #endregion
    }
}
