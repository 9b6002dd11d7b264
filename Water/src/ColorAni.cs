using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks a Text and/or an Image between two colours on a timer that runs back and forth over zq
/// seconds.
/// </summary>
public class ColorAni : MonoBehaviour
{
    bool add;
    public  Color min, tomax;
    public Text txt;
    public Image img;
    public float zq = 0.5f;
    float timer;

    /// <summary>
    /// This toggles only the component, not the object; hiding resets only the text to white and
    /// leaves the image as it is.
    /// </summary>
    public void StartShow(bool show)
    {
        if (show)
        {
            enabled = true;
        }
        else
        {
            enabled = false;
            if (txt)
                txt.color = Color.white;
        }
    }

    void Update()
    {
        if (timer >= zq)
        {
            add = false;
        }
        else if (timer <= 0)
        {
            add = true;
        }
        if (add)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer -= Time.deltaTime;
        }
        // Each target is optional, and a null reference is skipped.
        if (txt)
            txt.color = Color.Lerp(min, tomax, timer / zq);
        if (img)
            img.color = Color.Lerp(min, tomax, timer / zq);
    }
}
