/*
 * Turns a drag around centerPoint into a signed angle that Move reads through GetAngle as the
 * camera's roll.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SteeringWheel : MonoBehaviour, IDragHandler
{
    public Transform centerPoint; // 转换中心点
    public Vector3 moveAngles;
    public float maxAngle = 360;

    private float angle;

    private void Start()
    {
        moveAngles = new Vector3(0, 0, 180);
        maxAngle = 180;
        angle = maxAngle / 70;
    }
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.enterEventCamera, out Vector3 moveWorldPos);
        // Vector2.Angle gives 0 to 180 from straight up; the right side is made negative, so the
        // angle runs from -180 to 180.
        float dragAngle = Vector2.Angle(Vector2.up, (moveWorldPos - centerPoint.position).normalized);
        if (moveWorldPos.x - centerPoint.position.x > 0)
        {
            dragAngle = -dragAngle;
        }
        // Because Start sets maxAngle to 180, the first two branches run only when the new angle
        // is half a turn or more from the stored one, that is when it wrapped past +-180; a full
        // turn is taken off so the stored angle goes on from where it was.
        float offsetAngle = dragAngle - moveAngles.z;
        if (offsetAngle >= maxAngle)
        {
            moveAngles.z += offsetAngle - 360;
        }
        else if (offsetAngle <= -maxAngle)
        {
            moveAngles.z += offsetAngle + 360;
        }
        else
        {
            moveAngles.z = dragAngle;
        }
    }
    public float GetAngle()
    {
        return moveAngles.z;
    }
}
