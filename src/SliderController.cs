using System.Globalization;
using UnityEngine;

namespace IMICustomeSlider
{
    /// <summary>
    /// the sniper's zoom slider: its value (0 to 1) sets the weapon camera's zoom, 1x to 8x
    /// </summary>
    public class SliderController : MonoBehaviour
    {
        public delegate void UpdateXFactor(string xFactor);
        public static event UpdateXFactor OnUpdateXFactor;

        public Camera _weaponCamera;

        public void OnValueChanged(float value)
        {
            float zoom = 1f + value * 7f;
            _weaponCamera.fieldOfView = 60f / zoom;
            if (OnUpdateXFactor != null) OnUpdateXFactor(zoom.ToString("0.0", CultureInfo.InvariantCulture) + "x");
        }
    }
}
