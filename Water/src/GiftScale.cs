/*
 * Each time the object is enabled, its uniform scale follows a curve for about one second, then
 * holds at the last value.
 */
using UnityEngine;

public class GiftScale : MonoBehaviour
{
    public AnimationCurve ac;
    float timer;
    void OnEnable()
    {
        timer = 0;
    }
    void Update()
    {
        if (timer > 1)
        {
            return;
        }
        timer += Time.deltaTime;
        transform.localScale = (ac.Evaluate(timer)) * Vector3.one;
    }
}
