/*
 * Passes pointer down and up on its object to the delegates set on it, with the object itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// The listener already on go, or a new one.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        return go.GetOrCreateComponent<EventTriggerListener>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
