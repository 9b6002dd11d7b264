/*
 * Spawns a floating joystick where the finger lands, forwards drags to it, and hides it on release
 * before calling Up on the Move camera, which polls isDown and the stick axis every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TouchMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static TouchMove Instance;

    public Joystick moveJoys;//移动的摇杆
    public Move cameraMove;
    public bool isDown;
    private void Awake()
    {
        Instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        moveJoys.gameObject.SetActive(true);
        moveJoys.transform.parent.gameObject.SetActive(true);
        // The knob goes back to its parent's origin before the parent moves, so the stick starts
        // centred under the touch.
        moveJoys.transform.localPosition = Vector3.zero;
        moveJoys.transform.parent.position = eventData.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        moveJoys.OnDrag(eventData);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        moveJoys.gameObject.SetActive(false);
        moveJoys.transform.parent.gameObject.SetActive(false);
        moveJoys.OnPointerUp(eventData);
        cameraMove.Up();
    }
}
