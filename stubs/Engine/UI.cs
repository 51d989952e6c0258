// Stand-in for the Unity engine's UI parts (UnityEngine.UI) and pointer events
// (UnityEngine.EventSystems): only the members that src/ calls, written from those calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 20;

        /// <summary>An estimate: half the font size a character, on one line.</summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }

        /// <summary>An estimate: the lines the text wraps to at the box's width.</summary>
        public float preferredHeight
        {
            get
            {
                float width = GetComponent<RectTransform>().sizeDelta.x;
                int lines = width <= 0 ? 1 : Math.Max(1, (int)Math.Ceiling(preferredWidth / width));
                return lines * fontSize * 1.2f;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
        public bool isFocused;
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;

        public void AddOptions(List<string> list)
        {
            foreach (string s in list) options.Add(new OptionData { text = s });
        }

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}
