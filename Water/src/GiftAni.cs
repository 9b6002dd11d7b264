/*
 * Pulses the scale back and forth between min and tomax over zq seconds, stepping its timer with
 * TimeWJ.DeltaTime rather than Time.deltaTime.
 */
using UnityEngine;

public class GiftAni : MonoBehaviour
{
    bool add;
    public Vector3 min, tomax;
	public float zq = 0.5f;
    float timer;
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
            timer += TimeWJ.DeltaTime;
        }
        else
        {
            timer -= TimeWJ.DeltaTime; 
        }
        transform.localScale = Vector3.Lerp(min, tomax, timer / zq);
    }
}
