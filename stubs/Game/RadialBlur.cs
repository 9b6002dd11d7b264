// Stand-in for the RadialBlur camera image effect (outside code). Nothing is rendered here, so the
// effect is only switched on and off through enabled.
using UnityEngine;

public class RadialBlur : MonoBehaviour
{
}
