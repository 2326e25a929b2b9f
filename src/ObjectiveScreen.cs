/*
 * Fills the objective screen's three texts from _dataModel each time the object is enabled, so the
 * model must be set before the screen is shown; clicks go with their Button to onOBJbuttonclick
 * subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// shows the level's objective and rewards before it starts
/// </summary>
public class ObjectiveScreen : MonoBehaviour
{
    public delegate void OBJButtonClick(Button btn);
    public static event OBJButtonClick onOBJbuttonclick;

    [HideInInspector]
    public ObjectiveScreenModel _dataModel;

    public Text _objectiveText;
    public Text _coinsText;
    public Text _xpText;

    void OnEnable()
    {
        _objectiveText.text = _dataModel.objectiveTxt;
        _coinsText.text = _dataModel.coins.ToString();
        _xpText.text = _dataModel.rewardXP.ToString();
    }

    public void OnButtonClick(Button btn)
    {
        if (onOBJbuttonclick != null) onOBJbuttonclick(btn);
    }
}

public class ObjectiveScreenModel
{
    public string objectiveTxt;
    public int coins;
    public int rewardXP;
}
