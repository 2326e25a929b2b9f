namespace SingleSceneTemplate
{
    /// <summary>
    /// state kept from one scene to the next
    /// </summary>
    public static class SessionManager
    {
        public static int currentLevelNumber;
        public static int screenNo;
        public static int currentSelectedGunIndex = 5; // the sniper
        public static int totalLevels;
        public static bool LEVEL_END;
        public static bool shouldEnableLevelSelection;
        public static bool isAssault;
        public static bool isSlowMotion;
        public static Constants.SceneNameEnum loadingSceneIndex;
    }
}
