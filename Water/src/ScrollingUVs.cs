/*
 * The garage's scrolling light strip; it takes the colour of the car on show.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour
{
    public void SetColor(Color c)
    {
        Renderer rend = GetComponent<Renderer>();
        if (rend)
        {
            rend.sharedMaterial.color = c;
        }
    }
}
