/*
 * Lazy singleton for plain classes: the first read of Instance builds a T with its parameterless
 * constructor, and later reads return that same object.
 */
using UnityEngine;
/// <summary>
/// 类的实例化
/// </summary>
/// <typeparam name="T"></typeparam>
public class ClassInstanceBase<T> where T:new()
{

    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }

            return instance;
        }
    }
}
