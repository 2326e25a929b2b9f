/*
 * Forwards the About screen's button index to onAUbuttonclick subscribers; with none subscribed, a
 * click does nothing.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    public class AboutUS : MonoBehaviour
    {
        public delegate void AUButtonClick(int index);
        public static event AUButtonClick onAUbuttonclick;

        // 0 more apps, 1 back
        public void OnButtonClick(int index)
        {
            if (onAUbuttonclick != null) onAUbuttonclick(index);
        }
    }
}
