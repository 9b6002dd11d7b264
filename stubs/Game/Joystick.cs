// Stand-in for the on-screen joystick plugin (outside code): dragging moves the knob around its
// parent's centre, up to radius, and TouchedAxis gives the offset as -1..1 on each axis.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
    public Vector2 TouchedAxis;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = Vector2.ClampMagnitude(eventData.position - (Vector2)transform.parent.position, radius);
        transform.position = transform.parent.position + (Vector3)offset;
        TouchedAxis = offset / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localPosition = Vector3.zero;
        TouchedAxis = Vector2.zero;
    }
}
