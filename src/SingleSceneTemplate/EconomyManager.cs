/*
 * Reads the levels TextAsset from Resources, parses it with JsonUtility and splits its levels into
 * four parallel static arrays indexed by zero-based level number, also setting
 * SessionManager.totalLevels. loadGameEconomy must run before those arrays are read, as
 * LevelCompleteFail does; a missing asset makes Resources.Load return null and the call throw.
 */
using System.Linq;
using UnityEngine;

namespace SingleSceneTemplate
{
    /// <summary>
    /// loads each level's objective, kills to make and rewards from Resources/levels.json
    /// </summary>
    public static class EconomyManager
    {
        public static string[] _objectiveTxts;
        public static int[] _killCountArr;
        public static int[] _coinsArr;
        public static int[] _xpArr;

        public class LevelData
        {
            public string objective;
            public int killCount;
            public int coins;
            public int xp;
        }

        public class GameEconomy
        {
            public LevelData[] levels;
        }

        public static void loadGameEconomy()
        {
            LevelData[] levels = JsonUtility.FromJson<GameEconomy>(Resources.Load<TextAsset>("levels").text).levels;
            _objectiveTxts = levels.Select(l => l.objective).ToArray();
            _killCountArr = levels.Select(l => l.killCount).ToArray();
            _coinsArr = levels.Select(l => l.coins).ToArray();
            _xpArr = levels.Select(l => l.xp).ToArray();
            SessionManager.totalLevels = levels.Length;
        }
    }
}
