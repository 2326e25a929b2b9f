using UnityEngine;

/// <summary>
/// on a scoped weapon: tells when the player zooms in or out with it
/// </summary>
public class WeaponBehaviourExtention : MonoBehaviour
{
    public delegate void SetScopeImage(bool val);
    public static event SetScopeImage OnSetScopeImage;

    public FPSPlayer _fpsPlayer;
    bool zoomed;

    void Update()
    {
        if (_fpsPlayer.zoomed == zoomed)
            return;

        zoomed = _fpsPlayer.zoomed;
        if (OnSetScopeImage != null) OnSetScopeImage(zoomed);
    }
}
