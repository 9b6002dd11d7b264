// Engine stand-in: the UI components the game's scripts use. Nothing is drawn; the host's `show`
// command prints the active texts and buttons.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public bool raycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        public enum Type { Filled = 3 }
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite;
        public Type type;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public int fontSize = 14;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public Graphic targetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>A button made in Unity carries its Image; one is added here when the object has none.</summary>
        public Image image
        {
            get
            {
                if (!(targetGraphic is Image))
                    targetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                return (Image)targetGraphic;
            }
            set { targetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;
        /// <summary>Clamped to 0..1, the range of the game's sliders; a change raises onValueChanged, like Unity.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                var v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
