/*
 * The paint of a car model: the body and spoiler materials the garage colours, and the reflection
 * cubemap each scene gives them.
 */
using UnityEngine;

public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
    public Material spoilerMaterial;

    public void SetCubeMap(Cubemap cm)
    {
        if (bodyMaterial)
        {
            bodyMaterial.SetTexture("_Cube", cm);
        }
        if (spoilerMaterial)
        {
            spoilerMaterial.SetTexture("_Cube", cm);
        }
    }
}
