/*
 * A self-destroying floating message: the image rises by posY times a curve and fades by another
 * curve over aniTime, then the whole object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
public class MessageAni : MonoBehaviour
{
    protected float timer;
    public float aniTime = 1;
    protected bool showing;
    public float waitTime;
    public RectTransform rct;
    public AnimationCurve positionAc;
    public AnimationCurve alphaAc;
    public Image img;
    public Text txt;
    Color ctemp;
    public float posY = 20;

    void Update()
    {
        Vector3 pos;
        float t = timer / aniTime;
        pos.x = pos.z = 0;
        pos.y = positionAc.Evaluate(t) * posY;
        transform.localPosition = pos;
        // Only the image's alpha is driven; the text colour is left unchanged.
        ctemp.a = alphaAc.Evaluate(t);
        img.color = ctemp;
        timer += TimeWJ.DeltaTime;
        if (timer > aniTime)
        {
            HideAni();
        }
    }

    /// <summary>
    /// Runs on instantiation, so every spawned message starts at the beginning of the animation.
    /// </summary>
    void Awake()
    {
        showing = true;
        ctemp =  Color.white;
        timer = 0;
    }

    /// <summary>
    /// Destroy removes the whole game object, so each message is spawned fresh and never reused.
    /// </summary>
    public void HideAni()
    {
        Destroy(gameObject);
    }

    public void SetText(string str)
    {
        txt.text = str;
    }
}
