// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, the event data and EventSystem.current.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    // The newest pointer data made for an event system is its pointer's state.
    public class PointerEventData
    {
        /// <summary>The object under the pointer (the driver sets it for the object it presses).</summary>
        public GameObject pointerEnter;

        public PointerEventData(EventSystem eventSystem)
        {
            if (eventSystem != null) eventSystem.pointer = this;
        }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem system;
        internal PointerEventData pointer;

        /// <summary>The last enabled event system, or a new one (object "EventSystem") when there is none.</summary>
        public static EventSystem current
        {
            get
            {
                if (system == null) system = new GameObject("EventSystem").AddComponent<EventSystem>();
                return system;
            }
        }

        void OnEnable() { system = this; }

        /// <summary>Whether the pointer is over an active object (see PointerEventData.pointerEnter).</summary>
        public bool IsPointerOverGameObject() { return pointer != null && pointer.pointerEnter != null && pointer.pointerEnter.activeInHierarchy; }
    }
}
