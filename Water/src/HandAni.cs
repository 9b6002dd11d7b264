/*
 * Every second the target toggles between scale 1 and 2, and the scale eases toward it with a
 * per-frame Lerp, so it approaches gradually rather than arriving exactly.
 */
using UnityEngine;

public class HandAni : MonoBehaviour
{
    float timer;
    bool max;
    Vector3 target=Vector3.one;

    void Update()
    {
        timer += TimeWJ.DeltaTime;
        transform.localScale = Vector3.Lerp(transform.localScale, target, TimeWJ.DeltaTime);
        if (timer > 1)
        {
            if (max)
            {
                target = Vector3.one;
                max = false;
            }
            else
            {
                target = Vector3.one * 2;
                max = true;
            }
            timer = 0;
        }
    }
}
