/*
 * Exposes the TwoSceneObj whose Awake ran last through the static Instance property.
 */
using UnityEngine;

public class TwoSceneObj : MonoBehaviour
{
    private static TwoSceneObj instance;

    public static TwoSceneObj Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }
}
