/*
 * An abstract base for timed show/hide animations; subclasses drive the shared timer against
 * aniTime and waitTime.
 */
using UnityEngine;

public abstract class CustomAnimation : MonoBehaviour
{
    protected float timer;
    public float aniTime = 1;
    protected bool showing;
    public float waitTime;
    public abstract void ShowAni();
    public abstract void HideAni();
    public bool Showing { get { return showing; } }
}
