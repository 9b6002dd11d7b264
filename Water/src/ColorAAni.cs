/*
 * Blinks an Image's colour between min and tomax by moving a timer back and forth between 0 and
 * zq.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAAni : MonoBehaviour
{
    bool add;
    public  Color min, tomax;
    public Image img;
    public float zq = 0.5f;
    float timer;

    /// <summary>
    /// Hiding deactivates the object and resets the image to white.
    /// </summary>
    public void StartShow(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            img.color = Color.white;
        }
    }

    void Update()
    {
        // This is a ping-pong: with zq 0.5, the timer climbs from 0 to 0.5 and falls back, so one
        // full blink takes about a second.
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
        img.color = Color.Lerp(min, tomax, timer / zq);
    }
}
