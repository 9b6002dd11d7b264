/*
 * The garage camera. With no target it circles the car stand slowly; SetTarget moves it to one of
 * the fixed views (0 the paint view, 1 the upgrade view) and ClearTarget lets it circle again.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public Transform center;
    public Transform[] targets;
    public float speed = 10f;
    private int target = -1;

    public void SetTarget(int i)
    {
        target = i;
    }

    public void ClearTarget()
    {
        target = -1;
    }

    void Update()
    {
        if (target < 0)
        {
            transform.RotateAround(center.position, Vector3.up, speed * Time.deltaTime);
            transform.LookAt(center);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, targets[target].position, Time.deltaTime * 5f);
            transform.rotation = Quaternion.Slerp(transform.rotation, targets[target].rotation, Time.deltaTime * 5f);
        }
    }
}
