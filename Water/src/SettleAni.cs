/*
 * Scales and fades a result image along curves over aniTime, then stops and invokes OnComplete.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettleAni : CustomAnimation
{
    public AnimationCurve scaleAc;
    public AnimationCurve alphaAc;
    public Image img;
    Color ctemp =  Color.white;
    public Action OnComplete;
    void Update()
    {
        float t = timer / aniTime;
        transform.localScale = Vector3.one * scaleAc.Evaluate(t);
        ctemp.a = alphaAc.Evaluate(t);
        img.color = ctemp;
        timer += Time.deltaTime;
        if (timer > aniTime)
        {
            HideAni();
        }
    }

    /// <summary>
    /// Only the component is disabled, so the object stays visible at its final scale and alpha.
    /// </summary>
    public override void HideAni()
    {
        enabled = false;
        if (OnComplete != null)
            OnComplete();
    }

    public override void ShowAni()
    {
        // This keeps the image's current RGB, so only alpha is driven by the curve.
        ctemp = img.color;
        timer = 0;
        gameObject.SetActive(true);
        enabled = true;
    }
}
