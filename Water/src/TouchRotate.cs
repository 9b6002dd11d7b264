/*
 * Turns drags on a screen region into per-event pixel deltas for the Move camera: press records
 * the start point and calls Down, each drag sends its offset, and release zeroes input and calls
 * Up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TouchRotate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static TouchRotate Instance;

    public float InputX;

    public float InputY;
    [Range(0, 1)]
    public float f;
    [HideInInspector]
    public Vector2 LastPos;
    [HideInInspector]
    public bool isDown;
    public Move cameraMove;
    private void Awake()
    {
        Instance = this;
    }

    public void OnDrag(PointerEventData eventData)
    {
        InputX = eventData.position.x - LastPos.x;
        InputY = eventData.position.y - LastPos.y;
        cameraMove.Drag(InputX, InputY);
        // This is stored after the call so each drag measures only new movement; for example, x
        // going from 100 to 112 sends 12.
        LastPos = eventData.position;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        LastPos = eventData.position;
        cameraMove.Down();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        InputX = 0;
        InputY = 0;
        isDown = false;
        cameraMove.Up();
    }
}
