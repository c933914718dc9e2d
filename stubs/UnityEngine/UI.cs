// Plain stand-in for the Unity engine's UI (UnityEngine.UI widgets and UnityEngine.Canvas), written for this project.
// Widgets are MonoBehaviours holding their values; nothing is drawn. A click is done with Button.onClick.Invoke().
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        // Builds the mesh to draw; nothing is drawn here.
        protected virtual void OnPopulateMesh(Mesh m) { }
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Graphic
    {
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public struct SpriteState
    {
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        Image targetImage;

        public bool interactable { get; set; } = true;

        /// <summary>The Image the widget tints; by default the Image on the same object, as the editor wires it.</summary>
        public Image image
        {
            get
            {
                if (targetImage == null) targetImage = GetComponent<Image>();
                return targetImage;
            }
        }

        public SpriteState spriteState { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float currentValue;

        public float minValue { get; } = 0f;

        public float maxValue { get; } = 1f;

        public SliderEvent onValueChanged { get; } = new SliderEvent();

        /// <summary>Clamped to [minValue, maxValue]; a change calls onValueChanged with the new value.</summary>
        public float value
        {
            get { return currentValue; }
            set
            {
                float clamped = System.Math.Clamp(value, minValue, maxValue);
                if (clamped == currentValue) return;
                currentValue = clamped;
                onValueChanged.Invoke(currentValue);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable
    {
        readonly List<string> options = new List<string>();
        int currentValue;

        /// <summary>Index of the chosen option, clamped to the options; unchanged while there are none.</summary>
        public int value
        {
            get { return currentValue; }
            set
            {
                if (options.Count == 0) return;
                currentValue = System.Math.Clamp(value, 0, options.Count - 1);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            currentValue = 0;
        }

        public void AddOptions(List<string> optionTexts)
        {
            options.AddRange(optionTexts);
        }

        // Shows the chosen option's text in the caption; nothing is drawn here.
        public void RefreshShownValue() { }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 normalizedPosition { get; set; }
    }
}
