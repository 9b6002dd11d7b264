/*
 * A ScriptableObject asset that holds a serialized list of ObjectPool references.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectPoolList : ScriptableObject
{
    public List<ObjectPool> PoolList;
}
