/*
 * Turns a short, almost stationary press into a click on a 3D object: Update accumulates the hold
 * time, and on release a press under 0.5 s that moved under about 3.16 pixels raycasts from
 * MainCamera and calls OnClick on the hit object's IClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 触摸地图基类
/// </summary>
public class TouchMap : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{

    public Camera MainCamera;

    private Vector2 lastPos;
    private float timer = 0;
    private Vector2 downPos;
    private bool isDown = false;
    private void Update()
    {
        if (isDown)
        {
            timer += Time.deltaTime;
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        lastPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        Click(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        downPos = eventData.position;
        lastPos = eventData.position;
        isDown = true;
    }

    /// <summary>
    /// 鼠标的点击事件
    /// </summary>
    private void Click(PointerEventData eventData)
    {
        // Long presses and drags fall through here, so they never click.
        if (timer < 0.5f)
        {
            // 按下与抬起位置的距离平方
            if ((downPos - eventData.position).sqrMagnitude < 10)
            {
                //射线检测
                RaycastHit hit;
                //将屏幕的前两位数据传入原点 ,方向设置为Z轴
                Ray ray = MainCamera.ScreenPointToRay(eventData.position);
                Physics.Raycast(ray, out hit);
                // When the ray hits nothing, hit.collider is null and no click happens.
                if (hit.collider)
                {
                    Execute(hit.collider.gameObject);
                }
            }
        }
        // Reset on every release, even rejected ones, so the next press times from zero.
        timer = 0;
    }

    private void Execute(GameObject go)
    {
        IClick iClick = go.GetComponent<IClick>();
        if (iClick != null)
        {
            SoundManager.Instance.PlayAudio("click");
            iClick.OnClick();
        }
    }
}
