/*
 * Sets up the game scene in Awake by starting the terrain spawn, handing off to the level or
 * endless mode starter chosen by MediatorTools.gameModeType, opening FriePanel, and setting frame
 * rate, shadow distance and background music. Start waits 0.2 seconds, then unloads unused assets
 * and forces a garbage collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏场景的总控制器
/// </summary>
public class GameController : UnityInstanceBase<GameController>
{
    protected override void Awake()
    {
        base.Awake();
        ForInitialize();
    }
    void Start()
    {
        StartCoroutine(HelpDestory());
    }
    IEnumerator HelpDestory()
    {
        yield return new WaitForSeconds(0.2f);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    IEnumerator CloneTerrion()
    {
        // StartCoroutine runs this body up to its first yield, so the plane is instantiated before
        // ForInitialize goes on.
        GameObject terrion = Resources.Load<GameObject>("Prefabs/GameObject/Terrion/Plane");
        Instantiate(terrion);
        yield return null;
    }

    /// <summary>
    /// 为游戏初始化一下游戏环境
    /// </summary>
    void ForInitialize()
    {
        StartCoroutine(CloneTerrion());
        Debug.LogError(MediatorTools.Instance.gameModeType + "我进入了这个模式");
        switch (MediatorTools.Instance.gameModeType)
        {
            case GameModeEnum.LevelGame:
                LevelGameComing.Instance.GameComing();
                break;
            case GameModeEnum.EndLessGame:
                EndlessGameComing.Instance.GameComing();
                break;
            // Daily task mode starts no mode object and gets only the shared setup below.
            case GameModeEnum.DailyTaskGame:
                break;
            default:
                break;
        }
        UIManager.Instance.PushPanel("FriePanel");
        Application.targetFrameRate = 100;
        QualitySettings.shadowDistance = 50;
        AudioManager.Instance.PlayBGAudio("Bgm");
    }


}
