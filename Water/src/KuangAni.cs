/*
 * Holds references to four images named s, x, z and y, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class KuangAni : MonoBehaviour
{
    public Image s;
    public Image x;
    public Image z;
    public Image y;
}
