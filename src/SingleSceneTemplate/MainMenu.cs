/*
 * Forwards the main menu button's index to onMMbuttonclick subscribers; Scenes wires the four
 * buttons in the commented order.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    public class MainMenu : MonoBehaviour
    {
        public delegate void MMButtonClick(int index);
        public static event MMButtonClick onMMbuttonclick;

        // 0 play, 1 about us, 2 achievements, 3 leaderboards
        public void OnButtonClick(int index)
        {
            if (onMMbuttonclick != null) onMMbuttonclick(index);
        }
    }
}
