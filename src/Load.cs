/*
 * Exposes the Load component whose Awake ran last through the static Instance property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    private static Load instance;

    public static Load Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }
}
