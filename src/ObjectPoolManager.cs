/*
 * Keeps one ObjectPool per prefab name and creates the pool on the first Spawn of that name.
 * UnSpawn finds the pool by the object's name, so a spawned object must keep the name its pool
 * gave it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    private Dictionary<string, ObjectPool> _pools = new Dictionary<string, ObjectPool>();

    public GameObject Spawn(string path, string name)
    {
        GameObject resultGo = null;
        // 首先判断有没有当前类型的对象池
        if (_pools.ContainsKey(name))
        {
            resultGo = _pools[name].Spawn(path, name);
        }
        else
        {
            ObjectPool pool = new ObjectPool();
            resultGo = pool.Spawn(path, name);
            _pools.Add(name, pool);
        }

        return resultGo;
    }

    /// <summary>
    /// 回收子弹
    /// </summary>
    /// <param name="go"></param>
    public void UnSpawn(GameObject go)
    {
        // Throws KeyNotFoundException for a name no Spawn call has used.
        _pools[go.name].UnSpawn(go);
    }

    public void Clear()
    {
        foreach (ObjectPool pool in _pools.Values)
        {
            pool.Clear();
        }
    }
}
