//单例
using UnityEngine;

public class Singleton<T> where T : class, new()
{
    private static T _instance;
    /// <summary>
    /// The first read creates the single T with its parameterless constructor, and later reads
    /// return that object.
    /// </summary>
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
