/*
 * Grows the object from zero to its initial scale over one second after Start; Lerp clamps, so the
 * scale then holds.
 */
using UnityEngine;

public class FontAni : MonoBehaviour
{
    public float speed;
    private float elapsed;

    private Vector3 currentScale;

	void Start ()
    {
        elapsed = 0;

        currentScale = transform.localScale;
        transform.localScale = Vector3.zero;
   	}
	
	void Update ()
    {
        elapsed += Time.deltaTime;

        transform.localScale = Vector3.Lerp(Vector3.zero, currentScale, elapsed);
	}
}
