/*
 * Runs once at Awake and writes queue into renderQueue on shared materials. By default it targets
 * this object's own renderer. When applyToChildren is set, it targets each direct child's renderer
 * instead and ignores its own. If neither case applies, it only prints a message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ObjectRenderSorting : MonoBehaviour
{
    public int queue;
    public bool applyToChildren;
    
    public ObjectRenderSorting()
    {
        // 3000 is Unity's Transparent queue; values set in the Inspector replace it after
        // construction.
        queue = 3000;
    }
    
    public virtual void Awake()
    {
        // Because this runs only in Awake, a later change to queue takes effect only after another
        // call to SetRenderQueue.
        SetRenderQueue();
    }
    
    public virtual void SetRenderQueue()
    {
        // Writing sharedMaterial changes the queue for every renderer that uses that material, not
        // just this one.
        if (((bool) GetComponent<Renderer>()) && ((bool) GetComponent<Renderer>().sharedMaterial) && !applyToChildren)
        {
            GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
        }
        else
        {
            if (applyToChildren)
            {
                // Enumerating a Transform yields only its direct children, so grandchildren are
                // left unchanged.
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
                while (enumerator.MoveNext())
                {
                    object current = enumerator.Current;
                    if (!(current is Transform))
                    {
                        current = RuntimeServices.Coerce(current, typeof (Transform));
                    }
                    Transform child = (Transform) current;
                    Renderer childRenderer = child.GetComponent<Renderer>();
                    // Children that have no renderer or material are skipped without any message.
                    if (childRenderer != null && childRenderer.sharedMaterial != null)
                    {
                        childRenderer.sharedMaterial.renderQueue = queue;
                    }
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
            else
            {
                // Reached only when applyToChildren is false and either the renderer or its
                // material is missing.
                MonoBehaviour.print("No renderer found on this GameObject. Check the applyToChildren box to apply settings to children");
            }
        }
    }
}
