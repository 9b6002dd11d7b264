/*
 * One pool of copies of a prefab. GetObject gives back an inactive copy when one is left, else a
 * new one, activates it and lets its ReuseableObject prepare.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectPool
{
    public string name;
    public GameObject prefab;
    private List<GameObject> objects = new List<GameObject>();
    private Transform parent;

    public void Init(Transform parent)
    {
        this.parent = parent;
        objects.Clear();
    }

    public GameObject GetObject()
    {
        GameObject go = objects.Find(o => o != null && !o.activeSelf);
        if (go == null)
        {
            go = Object.Instantiate(prefab, parent);
            objects.Add(go);
        }
        go.SetActive(true);
        ReuseableObject reuseable = go.GetComponent<ReuseableObject>();
        if (reuseable != null)
        {
            reuseable.BeforeGetObject();
        }
        return go;
    }
}
