// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvent: texts, fill images and buttons, no drawing.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) { calls += call; }
        public void Invoke() { if (calls != null) calls(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
