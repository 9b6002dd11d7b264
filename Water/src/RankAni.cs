/*
 * Pops in a rank image, driving its height, uniform scale and alpha from three curves over
 * aniTime, then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankAni : CustomAnimation
{
    public RectTransform rct;
    public Image img;
    public AnimationCurve positionAc;
    public AnimationCurve scaleAc;
    public AnimationCurve alphaAc;
    Color ctemp;
    public float posY = 20;

    public Sprite[] sps;

    void Update()
    {
        Vector3 pos;
        // The timer is advanced only after evaluating, so the first frame shows the curves at t =
        // 0.
        float t = timer / aniTime;
        pos.x = pos.z = 0;
        pos.y = positionAc.Evaluate(t) * posY;
        transform.localPosition = pos;
        pos.x = pos.y = pos.z = scaleAc.Evaluate(t);
        transform.localScale = pos;
        // ShowAni resets ctemp to white, so only alpha changes and the sprite keeps its own
        // colours.
        ctemp.a = alphaAc.Evaluate(t);
        img.color = ctemp;
        timer += Time.deltaTime;
        if (timer > aniTime)
        {
            HideAni();
        }
    }

    /// <summary>
    /// This restarts the animation from zero and activates the object.
    /// </summary>
    public override void ShowAni()
    {
        showing = true;
        gameObject.SetActive(true);
        ctemp =  Color.white;
        timer = 0;
    }

    public override void HideAni()
    {
        showing = false;
        gameObject.SetActive(false);
    }

    public void SetText(string str)
    {
    }

    /// <summary>
    /// Ranks are 1-based: rank 1 shows sps[0], so sps needs at least as many sprites as the highest
    /// rank.
    /// </summary>
    public void SetImg(int rank)
    {
        img.sprite = sps[rank - 1];
    }
}
