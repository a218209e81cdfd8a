// Stand-in for UnityEngine.UI (Graphic, Text, Image, RawImage, Button, InputField, GridLayoutGroup), Canvas and EventSystems.EventTrigger.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Only the field is read here, whereas Unity's IsInteractable also gives false under a
        /// CanvasGroup that blocks interaction.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click reaches the listeners only while the button is active, enabled and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored here, whereas Unity's Button reacts only to the left
            // pointer button.
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public Text textComponent;
        public Graphic placeholder;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string value = "";

        // Setting the text shows it in the text component (the placeholder only while empty) and reports the change.
        public string text
        {
            get { return value; }
            set
            {
                // Unlike Unity, this stub applies no character limit or character validation to
                // the value before storing it.
                string v = value ?? "";
                bool changed = v != this.value;
                this.value = v;
                Text label = textComponent;
                if (label == null)
                    foreach (Text t in GetComponentsInChildren<Text>(true))
                        if (placeholder == null || t.gameObject != placeholder.gameObject) { label = t; break; }
                if (label != null) label.text = v;
                if (placeholder != null) placeholder.enabled = v.Length == 0;
                if (changed) onValueChanged.Invoke(v);
            }
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Axis { Horizontal }
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
        public Axis startAxis;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    // Receives every pointer event of its object; subclasses override the ones they need.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}
