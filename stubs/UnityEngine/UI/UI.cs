// Stand-in for Unity's UnityEngine.UI: Graphic, MaskableGraphic, Image, Selectable, Button and
// ScrollRect. They hold state only; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of drawn UI elements.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_color = Color.white;

        /// <summary>The tint colour.</summary>
        public virtual Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }

    /// <summary>
    /// A graphic that masks can clip.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_sprite;

        /// <summary>The sprite shown.</summary>
        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }
    }

    /// <summary>
    /// Base of interactive UI elements.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_interactable = true;

        /// <summary>Whether it accepts input.</summary>
        public bool interactable
        {
            get { return m_interactable; }
            set { m_interactable = value; }
        }
    }

    /// <summary>
    /// A clickable button.
    /// </summary>
    public class Button : Selectable
    {
        [SerializeField] private ButtonClickedEvent m_onClick = new ButtonClickedEvent();

        /// <summary>Raised on a click (call onClick.Invoke() to click).</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_onClick; }
            set { m_onClick = value; }
        }

        /// <summary>
        /// The click event's type.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    /// <summary>
    /// A scrolling view.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private float m_verticalNormalizedPosition = 1f;

        /// <summary>Vertical scroll position, 0 (bottom) to 1 (top).</summary>
        public float verticalNormalizedPosition
        {
            get { return m_verticalNormalizedPosition; }
            set { m_verticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}
