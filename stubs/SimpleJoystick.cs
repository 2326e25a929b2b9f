// Stand-in for CnControls' SimpleJoystick (on-screen joystick): a touch sets hVal and vVal, its release sets them to 0.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public float hVal;
        public float vVal;

        public void OnDrag(float horizontal, float vertical)
        {
            hVal = horizontal;
            vVal = vertical;
        }

        public void OnPointerUp() { hVal = vVal = 0f; }
    }
}
