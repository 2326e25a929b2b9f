/*
 * Holds the shared strings: button tags that Scenes puts on screen buttons, PlayerPrefs keys,
 * in-app product IDs, scene names and level fail hints. Scene names are used through the enum's
 * ToString, so each member's name is also its builder key.
 */
namespace SingleSceneTemplate
{
    public static class Constants
    {
        #region Button Tags
        public const string TAG_BTN_LVLEND_RETRY = "BtnLevelEndRetry";
        public const string TAG_BTN_LVLEND_HOME = "BtnLevelEndHome";
        public const string TAG_BTN_LVLEND_NEXT = "BtnLevelEndNext";
        public const string TAG_BTN_OBJECTIVE_START = "BtnObjectiveStart";
        public const string TAG_BTN_PAUSE_RESUME = "BtnPauseResume";
        public const string TAG_BTN_PAUSE_HOME = "BtnPauseHome";
        public const string TAG_BTN_PAUSE_RESTART = "BtnPauseRestart";
        #endregion

        #region PlayerPrefs Keys
        /// <summary>
        /// Holds the highest unlocked zero-based level index; its default of 0 keeps the first
        /// level open.
        /// </summary>
        public const string levelsUnlocked = "levelsUnlocked";
        public const string showAdLevelPause = "showAdLevelPause";
        public const string showAdLevelFailComplete = "showAdLevelFailComplete";
        public const string removeAds = "removeAds";
        /// <summary>
        /// Store appends the gun index, giving keys such as "weaponPurchased2".
        /// </summary>
        public const string KEY_WEAPON_PURCHASED = "weaponPurchased";
        #endregion

        #region InApp Product Ids
        public const string removeAdsInApp = "remove_ads";
        public const string unlockAllLevelsInApp = "unlock_all_levels";
        public const string unlockAllGunsInApp = "unlock_all_guns";
        public const string coinPack1InApp = "coin_pack_1";
        public const string coinPack2InApp = "coin_pack_2";
        public const string coinPack3InApp = "coin_pack_3";
        #endregion

        public enum SceneNameEnum { GameScene, LoadingScene, GamePlay }

        public enum LevelFailHintEnum { PLAYER_DEATH, SNIPER_DEATH, CRIMINAL_ESCAPED, CRIMINAL_CAR_ESCAPED, WASTED_BULLET }

        /// <summary>
        /// Indexed by LevelFailHintEnum's value, so the order must match the enum: WASTED_BULLET is
        /// 4, the fifth string.
        /// </summary>
        static readonly string[] levelFailHints =
        {
            "You were killed. Take cover and shoot first.",
            "The enemy sniper saw you first.",
            "The criminal escaped.",
            "The criminal's car escaped.",
            "A wasted bullet alerted the kidnappers."
        };

        public static string LevelFailHintTexts(LevelFailHintEnum hint)
        {
            return levelFailHints[(int)hint];
        }

        public static string GetLeaderBoardID()
        {
            return "leaderboard_total_kills";
        }
    }
}
