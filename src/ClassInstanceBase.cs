using UnityEngine;
/// <summary>
/// 类的实例化
/// </summary>
/// <typeparam name="T"></typeparam>
public class ClassInstanceBase<T> where T:new()
{

    private static T intance;
    public static T Instance
    {
        get
        {
            // Built on first access with the parameterless constructor; later reads return that
            // same object.
            if (intance == null)
            {
                intance = new T();
            }

            return intance;
        }
    }
}
