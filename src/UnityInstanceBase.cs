/*
 * Singleton base for MonoBehaviours: Awake stores the component as the instance. Reading Instance
 * when none exists creates a new GameObject named after T and adds the component to it. A later
 * Awake replaces the stored instance.
 */
using UnityEngine;
/// <summary>
/// unity实例基类
/// 为了让一些实例化的读取更方便一些
/// 且避免脚本忘记添加导致无法实现
/// </summary>
public class UnityInstanceBase<T> : MonoBehaviour where T:UnityInstanceBase<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance==null)
            {
                GameObject obj = new GameObject(typeof(T) + "(Instance)");
                instance = obj.AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
