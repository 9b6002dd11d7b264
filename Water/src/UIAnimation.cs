/*
 * Runs timed UI tweens as coroutines on one shared component that callers reach through Instance.
 * Each public Trans method starts a coroutine that can wait first. The coroutine then adds
 * Time.deltaTime to a timer each frame and lerps a property by timer over duration until the
 * duration has passed. Some variants also force the object active while moving, or hide it at the
 * end. TipViewAni plays one curve-driven scale pulse at a time, guarded by the showing flag, and
 * then deactivates the tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIAnimation : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one callers reach.
    /// </summary>
    public static UIAnimation Instance;

    /// <summary>
    /// Sampled over normalized time from 0 to 1 during the tip pulse; its output becomes the x and
    /// y scale.
    /// </summary>
    public AnimationCurve anic;
    /// <summary>
    /// Length in seconds of the tip pulse.
    /// </summary>
    public float tipTime;
    /// <summary>
    /// True while a tip pulse runs, so further TipViewAni calls are ignored until it ends.
    /// </summary>
    bool showing = false;

    public void Awake()
    {
        Instance = this;
    }

    public void ShowOrHideGameObject(GameObject go, float time, bool show)
    {
        StartCoroutine(ShowOrHideObj(go, time, show));
    }

    public void TransFontNum(Text txt,float from,float to,float time, float waitTime = 0)
    {
        // Equal endpoints would animate nothing, so no coroutine is started.
        if (from == to)
        {
            return;
        }
        StartCoroutine(TransNum(txt, from, to, time, waitTime));
    }

    public void TransFontSize(Text txt, float from, float to, float time, bool hide = false)
    {
        StartCoroutine(TransSize(txt, from, to, time, 0, hide));
    }

    public void TransformPosition(RectTransform rct,Vector3 from,Vector3 to,float time, float waitTime=0)
    {
        StartCoroutine(TransPos(rct, from, to, time, waitTime));
    }

    public void TransformPosition(RectTransform rct, Vector3 from, Vector3 to, float time, float waitTime, bool hide)
    {
        StartCoroutine(TransPos(rct, from, to, time, waitTime, hide));
    }
    public void TransformColor(Image img, Color from, Color to, float time, float waitTime=0)
    {
        StartCoroutine(TransColor(img, from, to, time, waitTime));
    }

    public void TransformScale(RectTransform rct, Vector3 from, Vector3 to, float time, float waitTime = 0)
    {
        StartCoroutine(TransScale(rct, from, to, time, waitTime));
    }

    public void TransformRotate(Transform tran, Vector3 from, Vector3 to, float time, float waitTime = 0)
    {
        // Applied at once so the object shows the start angle during the wait delay.
        tran.localEulerAngles = from;
        StartCoroutine(TransRotate(tran, from, to, time, waitTime));
    }

    IEnumerator TransRotate(Transform rct, Vector3 from, Vector3 to, float t, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0f;
        while (timer < t)
        {
            // Waits one frame per step. Lerp clamps its factor to 1, so the last step lands
            // exactly on the target even when timer overshoots t. With t of zero the loop never
            // runs.
            yield return 1f;
            timer += Time.deltaTime;
            rct.localEulerAngles = Vector3.Lerp(from, to, timer / t);
        }
    }

    IEnumerator ShowOrHideObj(GameObject go, float waittime, bool show)
    {
        yield return new WaitForSeconds(waittime);
        go.SetActive(show);
    }

    IEnumerator TransSize(Text txt, float from, float to, float t, float waitTime,bool hide)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0f;
        while (timer < t){
            yield return 1f;
            timer += Time.deltaTime;
            // The size is truncated to int each frame, so 10 to 20 over 1 second shows 15 at half
            // time.
            txt.fontSize = (int)Mathf.Lerp(from, to, timer / t);
        }
        if (hide)
        {
            txt.gameObject.SetActive(false);
        }
    }

    IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0f;
        while (timer < t)
        {
            yield return 1f;
            timer += Time.deltaTime;
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
        }
    }

    IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t,float wait, bool hide)
    {
        yield return new WaitForSeconds(wait);
        float timer = 0f;
        while (timer < t)
        {
            yield return 1f;
            timer += Time.deltaTime;
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
            // Forces the object visible while it moves, so a hidden panel can slide in.
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
        // Optionally hides the object once it reaches the end position, for slide-out effects.
        if (hide)
        {
            rct.gameObject.SetActive(false);
        }
    }

    IEnumerator TransColor(Image img, Color from, Color to, float t, float waitTime=0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0f;
        while (timer < t)
        {
            yield return 1f;
            timer += Time.deltaTime;
            img.color = Color.Lerp(from, to, timer / t);
            if (!img.gameObject.activeSelf)
            {
                img.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator TransNum(Text txt, float from, float to, float t,float waitTime)
    {
        // A zero delay skips the wait, so counting starts this frame.
        if (waitTime != 0) {
            yield return new WaitForSeconds(waitTime);
        }
        float timer = 0f;
        // Counts only upward: when from exceeds to, the loop never runs and the text is left as it
        // was.
        while (timer < t && from < to)
        {
            yield return 1f;
            timer += Time.deltaTime;
            // Shows the truncated integer, e.g. 0 to 100 over 2 seconds displays 50 after 1
            // second.
            txt.text = ((int)Mathf.Lerp(from, to, timer / t)).ToString();
        }
    }

    IEnumerator TransScale(RectTransform rct, Vector3 from, Vector3 to, float t,float waitTime=0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0f;
        while (timer < t)
        {
            yield return 1f;
            timer += Time.deltaTime;
            rct.localScale = Vector3.Lerp(from, to, timer / t);
        }
    }

    public void TipViewAni(RectTransform rct)
    {
        // Drops the request while a pulse is running rather than queuing it.
        if (showing)
        {
            return;
        }
        StartCoroutine(Ani(rct));
    }

    IEnumerator Ani(RectTransform rct)
    {

        showing = true;

        float timer = 0f;

        timer += Time.deltaTime;

        while (timer < tipTime)
        {
            yield return 1f;
            timer += Time.deltaTime;
            Vector3 temp;
            // The z scale is always zero; x and y take the same curve value, so the tip grows
            // evenly.
            temp.z = 0;
            temp.x = anic.Evaluate(timer / tipTime);         
            temp.y=anic.Evaluate(timer / tipTime);
            rct.localScale = temp;

        }
        // The tip hides itself when the pulse ends, and the guard is released so the next call can
        // play.
        rct.gameObject.SetActive(false);

        showing = false;

    }

}
