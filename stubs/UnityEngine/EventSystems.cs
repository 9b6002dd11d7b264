// Engine stand-in: pointer events. The host plays the EventSystem's part and calls the handlers.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        /// <summary>
        /// The eventSystem argument is dropped here; Unity's BaseEventData stores it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Camera enterEventCamera { get; set; }
    }
}
