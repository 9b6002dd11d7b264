/*
 * An abstract component base whose subclasses must implement both BeforeGetObject and
 * BeforeHideObject.
 */
using UnityEngine;

public abstract class ReuseableObject : MonoBehaviour
{
    public abstract void BeforeGetObject();
    public abstract void BeforeHideObject();
}
