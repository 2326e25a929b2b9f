/*
 * Forwards the pause screen's button clicks, with the clicked Button, to onPausebuttonclick;
 * gpText is only held here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScrene : MonoBehaviour
{
    public delegate void PauseButtonClick(Button btn);
    public static event PauseButtonClick onPausebuttonclick;

    public Text gpText;

    public void OnButtonClick(Button btn)
    {
        if (onPausebuttonclick != null) onPausebuttonclick(btn);
    }
}
