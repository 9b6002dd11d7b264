/*
 * The garage's drag layer. While wandering is allowed, a drag turns the camera round the car and
 * enters the free camera mode, in which the garage hides its controls (CarsView.EnterCameraWander);
 * OutCameraWander leaves it. CanWander reads true only while the free camera mode is on and
 * allowed, so the back button leaves it before it leaves the garage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCamera : MonoBehaviour, IDragHandler
{
    public Transform cameraTran;
    public Transform center;
    public float speed = 0.2f;
    private bool canWander;
    private bool wandering;

    public bool CanWander
    {
        get { return canWander && wandering; }
        set { canWander = value; }
    }

    public void CameraWander()
    {
        wandering = true;
        PanelBase<CarsView>.Instance.EnterCameraWander();
    }

    public void OutCameraWander()
    {
        wandering = false;
        PanelBase<CarsView>.Instance.ExitCameraWander();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!canWander)
        {
            return;
        }
        if (!wandering)
        {
            CameraWander();
        }
        cameraTran.RotateAround(center.position, Vector3.up, eventData.delta.x * speed);
    }
}
