using UnityEngine;

/// <summary>
/// tells when what the player aims at turns to or from an enemy (layer 13)
/// </summary>
public class ChangeCrossHair : MonoBehaviour
{
    public delegate void ChangeCrossHairEvent(bool isTarget);
    public static event ChangeCrossHairEvent OnChangeCrossHair;

    public FPSPlayer _fpsPlayer;
    bool isTarget;

    void Update()
    {
        bool aimsAtEnemy = _fpsPlayer.aimTarget && _fpsPlayer.aimTarget.layer == 13;
        if (aimsAtEnemy == isTarget)
            return;

        isTarget = aimsAtEnemy;
        if (OnChangeCrossHair != null) OnChangeCrossHair(isTarget);
    }
}
