using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池的对象
/// </summary>
public class ObjectPool
{
    private List<GameObject> _availables = new List<GameObject>();
    public GameObject Spawn(string path, string name)
    {
        // The oldest returned object is reused first. A new copy is named after name alone,
        // because ObjectPoolManager finds its pool by that name.
        GameObject resultGo = null;
        // 如果没有可用的，直接创建
        if (_availables.Count <= 0)
        {
            // 通过Resources路径和具体的文件名来加载要创建的资源
            resultGo = Object.Instantiate(Resources.Load(path + name)) as GameObject;
            resultGo.name = name;
        }
        else
        {
            resultGo = _availables[0];
            _availables.RemoveAt(0);
            resultGo.SetActive(true);
        }

        return resultGo;
    }

    /// <summary>
    /// 回收
    /// </summary>
    /// <param name="go"></param>
    public void UnSpawn(GameObject go)
    {
        // The object is parked far away and hidden until the next Spawn.
        go.transform.position = new Vector3(1000, 1000, 1000);
        go.SetActive(false);
        _availables.Add(go);
    }

    /// <summary>
    /// This only forgets the pooled objects; they are not destroyed.
    /// </summary>
    public void Clear()
    {
        _availables.Clear();
    }
}
