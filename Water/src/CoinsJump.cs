/*
 * Bobs a UI element vertically by twenty times a curve value, measured from the local position
 * captured in Awake.
 */
using UnityEngine;

public class CoinsJump : MonoBehaviour
{
    public AnimationCurve ac;

    RectTransform rect;
    Vector3 pos;

    float timer;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        pos = rect.localPosition;
    }

    void Update()
    {
        timer += Time.deltaTime;
        rect.localPosition = new Vector3(pos.x, pos.y + ac.Evaluate(timer) * 20);
    }
}
