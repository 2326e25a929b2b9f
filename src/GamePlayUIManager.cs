using UnityEngine;
using UnityEngine.UI;
using SingleSceneTemplate;

/// <summary>
/// This class only raises static events and sets UI state. GamePlayManager handles the events and
/// calls UpdateText, ChangeCrossHair and UpdateHealthFiller.
/// </summary>
public class GamePlayUIManager : MonoBehaviour
{
	// delegate functions
	public delegate void ButtonDownEvent(GameObject obj);
	public static event ButtonDownEvent OnButtonDown;

	public delegate void ButtonUpEvent(GameObject obj);
	public static event ButtonUpEvent OnButtonUp;

    public delegate void PauseButtonEvent();
    public static event PauseButtonEvent OnPauseBtnEvent;

    // text ui
    public Text clipText;
	public Text killCountText;
    public Text zoomFactorText;

	// fillers
	public Image healthBarFiller;

	// parent gameobjects
	public GameObject sniperSpecificControls;
	public GameObject assaultSpecificControls;

	public GameObject bloodImage;
	public GameObject mirrorImage; //gameplayUI
	public GameObject zoomImage;

	// crosshairs
	public GameObject defaultCrossHair;
	public GameObject enemyCrossHair;
	public GameObject zoomedEnemyCrossHair;

	/// <summary>
	/// setting up the gameplay ui appropriately so the user feels comfortable using the appropriate weapon
	/// </summary>
	void Start()
	{
		// Only one control set is switched on. The other keeps whatever active state it has in the
		// scene.
		if (SessionManager.isAssault)
			assaultSpecificControls.SetActive(true);
		else
			sniperSpecificControls.SetActive(true);
	}

	#region mouseClick Functions
	public void ButtonDown(GameObject obj)
	{
		// Without listeners, the press is dropped.
		if (OnButtonDown != null)
			OnButtonDown(obj);
	}

	public void ButtonUp(GameObject obj)
	{
		if (OnButtonUp != null)
			OnButtonUp(obj);
	}

	public void pauseButtonAction()
    {
		if (OnPauseBtnEvent != null) OnPauseBtnEvent();  
    }
	#endregion

	/// <summary>
	/// updating the controls UI ripping the relevant text through the gameplay manager
	/// </summary>
	/// <param name="str"></param>
	/// <param name="value"></param>
	public void UpdateText(string str, string value)
	{
		// Keys must match "Ammo", "Kills" or "ZoomFactor" exactly. Any other key is ignored.
		switch (str)
		{
			case "Ammo":
				clipText.text = value;
				break;

			case "Kills":
				killCountText.text = value;
				break;

			case "ZoomFactor":
				zoomFactorText.text = value;
				break;
		}
	}

	/// <summary>
	/// updating the slider value which indicates the health of the player -- used in assault rifle controls
	/// </summary>
	/// <param name="value"></param>
	public void UpdateHealthFiller(float value)
	{
		// Unity clamps fillAmount to the range 0 to 1.
		healthBarFiller.fillAmount = value;
	}

	void TurnOffCrossHair()
    {
		enemyCrossHair.SetActive(false);
		defaultCrossHair.SetActive(false);
	}

	/// <summary>
	/// The zoomed enemy crosshair is changed only in the sniper zoom branch. With an assault weapon
	/// zoomed, both normal crosshairs are hidden.
	/// </summary>
	public void ChangeCrossHair(bool isTarget,bool isZoomed)
    {
        #region IF ZOOMED IS OFF
        if (!isZoomed)
        {
			if (isTarget)
			{
				enemyCrossHair.SetActive(true);
				defaultCrossHair.SetActive(false);
			}
			else
            {
				defaultCrossHair.SetActive(true);
				enemyCrossHair.SetActive(false);
			}

		}
		#endregion
		#region IF ZOOMED IS ON 
		else if (isZoomed && SessionManager.isAssault)
		{
			TurnOffCrossHair();
		}
		else if(isZoomed && !SessionManager.isAssault)
        {
			TurnOffCrossHair();
            if (isTarget)
            {
				zoomedEnemyCrossHair.SetActive(true);
			}
			else
            {
				zoomedEnemyCrossHair.SetActive(false);
			}
		}
        #endregion

    }
}
