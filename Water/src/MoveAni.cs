/*
 * Slides an object horizontally along a curve scaled to the screen width once waitTime has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveAni : CustomAnimation
{
    public RectTransform rct;
    public Image img;
    public AnimationCurve positionAc;
    public float posx;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > waitTime && timer <= aniTime + waitTime)
        {
            // ShowAni has already added waitTime to aniTime, so the divisor is the original
            // duration; with aniTime 1 and waitTime 0.5, t runs from 0 to 1 while the timer goes
            // from 0.5 to 1.5.
            float t = (timer - waitTime) / (aniTime - waitTime);
            Vector3 pos;
            pos.y = pos.z = 0;
            pos.x = positionAc.Evaluate(t) * posx;
            transform.localPosition = pos;
        }
        else if (timer > aniTime + waitTime)
        {
            HideAni();
        }
    }

    public override void ShowAni()
    {
        // A curve value of 1 means an offset of one full screen width.
        posx = Screen.width;
        aniTime += waitTime;
    }

    public override void HideAni()
    {
        gameObject.SetActive(false);
    }
}
