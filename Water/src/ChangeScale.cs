/*
 * Sets x and y scale from a curve over time since the component started; z stays zero.
 */
using UnityEngine;

public class ChangeScale : MonoBehaviour
{
    public AnimationCurve anic;
    Vector3 temp;
    float time;
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        temp.x = temp.y = anic.Evaluate(time);
        transform.localScale = temp;
    }
}
