/*
 * Alternates an icon between spinning about its z axis for rotateTime seconds and pulsing: it
 * grows from scaleX to scaleD, then shrinks back, each phase taking scaleTime. After its pulse
 * count runs out, it spins again in the opposite direction, with a new random duration and pulse
 * count.
 */
using UnityEngine;

public class BonusAni : MonoBehaviour
{
    public bool isRotate = true;

    public float rotatespeed;
    public float rotateTime;
    float rotateTimer;

    public float scaleX;
    public float scaleD;
    public bool add;
    public float scaleTime;
    float scaleTimer;
    int scaleNum;

    void Update()
    {
        if (isRotate)
        {
            rotateTimer += Time.deltaTime;
            transform.Rotate(Vector3.forward, Time.deltaTime * rotatespeed);
            if (rotateTimer > rotateTime)
            {
                isRotate = false;
                rotateTimer = 0;
            }
        }
        else
        {
            // The grow phase keeps this value; the shrink phase replaces it below with the reverse
            // interpolation.
            transform.localScale = Vector3.Lerp(Vector3.one * scaleX, Vector3.one * scaleD, scaleTimer / scaleTime);
            if (add)
            {
                scaleTimer += Time.deltaTime;
                if (scaleTimer > scaleTime)
                {
                    add = false;
                    scaleTimer = 0;
                }
            }
            else
            {
                transform.localScale = Vector3.Lerp(Vector3.one * scaleD, Vector3.one * scaleX, scaleTimer / scaleTime);
                scaleTimer += Time.deltaTime;
                if (scaleTimer > scaleTime)
                {
                    add = true;
                    scaleTimer = 0;
                    scaleNum--;
                    // scaleNum starts at 0, so the first pulse already drops it to -1 and starts a
                    // spin; later, Random.Range(10, 20) gives 10 to 19, meaning 11 to 20 pulses.
                    if (scaleNum < 0)
                    {
                        isRotate = true;
                        // The integer overload gives 5, 6 or 7 seconds.
                        rotateTime = Random.Range(5,8);
                        scaleNum = Random.Range(10, 20);
                        rotatespeed = -rotatespeed;
                    }
                }
            }
        }
    }
}
