/*
 * Forwards play, store and back clicks to onLSbuttonclick subscribers; a level click selects that
 * level only if its zero-based index is at most the saved levelsUnlocked.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    public class LevelSelection : MonoBehaviour
    {
        public delegate void LSButtonClick(int index);
        public static event LSButtonClick onLSbuttonclick;

        // 0 play, 1 store, 2 back
        public void OnButtonClick(int index)
        {
            if (onLSbuttonclick != null) onLSbuttonclick(index);
        }

        public void OnLevelClick(int level)
        {
            // With levelsUnlocked at 1, Level2 (index 1) is selected and Level3 (index 2) is
            // logged as locked.
            bool unlocked = level <= PlayerPrefs.GetInt(Constants.levelsUnlocked, 0);
            if (unlocked)
                SessionManager.currentLevelNumber = level;
            Debug.Log("Level " + (level + 1) + (unlocked ? " selected" : " is locked"));
        }

        public void OnUnlockAllLevelsPurchased()
        {
            // The last index, totalLevels - 1, lets every level pass OnLevelClick's check.
            PlayerPrefs.SetInt(Constants.levelsUnlocked, SessionManager.totalLevels - 1);
        }
    }
}
