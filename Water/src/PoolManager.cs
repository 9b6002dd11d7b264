/*
 * Hands out reusable copies of the prefabs its ObjectPoolList names, such as "Fire" and
 * "Contact Sparkles 1". InitAllPool must run before HasObject or GetObject finds a pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;
    public ObjectPoolList poolList;
    private Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

    void Awake()
    {
        Instance = this;
    }

    public void InitAllPool()
    {
        pools.Clear();
        for (int i = 0; i < poolList.PoolList.Count; i++)
        {
            poolList.PoolList[i].Init(transform);
            pools.Add(poolList.PoolList[i].name, poolList.PoolList[i]);
        }
    }

    public bool HasObject(string name)
    {
        return pools.ContainsKey(name);
    }

    public GameObject GetObject(string name)
    {
        return pools[name].GetObject();
    }
}
