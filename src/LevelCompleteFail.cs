/*
 * Backs both end-of-level screens: clicks are forwarded with their Button to OnLevelEndBtnEvent
 * subscribers. Either result adds the level's kills to the saved total; completing also adds the
 * level's coin reward from EconomyManager.
 */
using UnityEngine;
using UnityEngine.UI;
using SingleSceneTemplate;

/// <summary>
/// the level fail or the level complete screen
/// </summary>
public class LevelCompleteFail : MonoBehaviour
{
    public delegate void LevelEndBtnEvent(Button btn);
    public static event LevelEndBtnEvent OnLevelEndBtnEvent;

    public Text txt_failHint;

    public void OnButtonClick(Button btn)
    {
        if (OnLevelEndBtnEvent != null) OnLevelEndBtnEvent(btn);
    }

    public void showLevelFail()
    {
        KeepLevelKills();
    }

    public void showLevelComplete()
    {
        KeepLevelKills();
        HeaderFooter.Instance.TotalCoins += EconomyManager._coinsArr[SessionManager.currentLevelNumber];
        // The next level unlocks only when the one just finished is the highest unlocked:
        // finishing index 1 with levelsUnlocked 1 sets it to 2, while replaying index 0 changes
        // nothing.
        if (SessionManager.currentLevelNumber == PlayerPrefs.GetInt(Constants.levelsUnlocked, 0))
            PlayerPrefs.SetInt(Constants.levelsUnlocked, SessionManager.currentLevelNumber + 1);
    }

    void KeepLevelKills()
    {
        HeaderFooter.Instance.TotalKills += FindObjectOfType<GamePlayManager>()._currentLevelScript.killCount;
    }
}
