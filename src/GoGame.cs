/*
 * Loads the Game or Main scene when its public methods are called. Pressing B unloads unused
 * assets and forces a garbage collection.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoGame : MonoBehaviour
{
    public void ForGoGame()
    {
        SceneManager.LoadScene("Scenes/Game");
    }

    public void ForGoTest()
    {
        SceneManager.LoadScene("Scenes/Main");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            
            Debug.LogError("调用销毁了+++");
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }
}
