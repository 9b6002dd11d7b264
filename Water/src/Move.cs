/*
 * Runs the photo-mode free camera: its parent pivot holds yaw, while the camera holds pitch and
 * roll. Drag turns both, and Update moves the camera with the TouchMove stick and copies the
 * SteeringWheel angle into roll.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public  float f = 1;
    float rotationY;

    public float sensitivityR;//灵敏度
    public float moveSpeed;//移动速度
    Transform parent;
    public SteeringWheel steer;
    Vector3 input = new Vector3();
    private void Start()
    {
        // The value is stored negated so that dragging upward raises the view; Drag negates it
        // back into the x angle.
        rotationY = -transform.localEulerAngles.x;
        parent = transform.parent;
        Up();
    }
    /// <summary>
    /// 鼠标按下
    /// </summary>
    public void Down()
    {
        if (transform.parent == null)//按下时，如果父物体为空,让相机的父物体等于物体父物体
        {
            transform.SetParent(parent);
        }
    }
    /// <summary>
    /// 抬起鼠标
    /// </summary>
    public void Up()
    {
        transform.SetParent(null);//相机独立出来，水平转动时方便更新Y轴，垂直方向单独更新
        // The pivot moves onto the camera, so after the next Down the camera sits at the pivot and
        // yaw turns it in place.
        parent.position = transform.position;
    }
    public void Drag(float x, float y)
    {
        float yaw = transform.parent.localEulerAngles.y + x * sensitivityR;//绕y轴旋转
        transform.parent.localEulerAngles = new Vector3(0, yaw, 0);
        rotationY += y * sensitivityR;//y轴旋转(上下看,绕x轴)
        transform.localEulerAngles = new Vector3(-rotationY, 0, 0);
       
    }
    private void Update()
    {
        if (TouchMove.Instance.isDown)
        {
            input.x = TouchMove.Instance.moveJoys.TouchedAxis.x;
            input.z = TouchMove.Instance.moveJoys.TouchedAxis.y;
            transform.Translate(input * TimeWJ.DeltaTime * moveSpeed * f * 50f);
        }
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, steer.GetAngle());
    }
}
