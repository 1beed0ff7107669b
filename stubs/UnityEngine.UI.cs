// Stand-in for Unity's UI (UnityEngine.UI): the members that src/ and the start call, with no drawing.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The listeners that a scene's OnClick list holds.</summary>
        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
