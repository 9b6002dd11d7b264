/*
 * Shows a 3-2-1 resume countdown: each sprite shrinks slowly for about a third of a second, with a
 * sound per digit, and at the end the callback runs once and the object hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseAni : MonoBehaviour
{
    System.Action action;

    public Image img;

    float t;
    int digit;
    int fontsize = 50;
    public Sprite[] daosu;

    public void Show(System.Action onFinished)
    {
        SoundManager.Instance.ButtonAudioSoure.enabled = true;
        SoundManager.Instance.PlayAudio("go1");
        fontsize = 150;
        action = onFinished;
        t = 0;
        digit = 3;

        // daosu is indexed by digit - 1, so it needs three sprites, with the 3 at index 2.
        img.sprite = daosu[digit - 1];

        gameObject.SetActive(true);
    }

    void Update()
    {
        // Multiplying by 3 makes each digit last about 1/3 second, during which the scale shrinks
        // by about 0.1 before being reset to 1.
        t += TimeWJ.DeltaTime * 3;
        transform.localScale -= Vector3.one * TimeWJ.DeltaTime * 0.3f ;
        if (t >= 1)
        {
            transform.localScale = Vector3.one;
            digit--;
            t = 0;
            if (digit == 0)
            {
                // The action is cleared after use, so it fires only once per Show.
                if (action != null)
                {
                    SoundManager.Instance.PlayAudio("go4");
                    action();
                    action = null;
                }
                gameObject.SetActive(false);
            }
            else
            {
                img.sprite = daosu[digit - 1];
                SoundManager.Instance.PlayAudio("go1");
            }
        }
    }
}
