/*
 * Startup script: Awake pushes the Saber, Home and DailyTask panels, pops the last one, sets a 120
 * fps target and a 120 shadow distance, and starts the Bgm track. Start then frees unused assets
 * and forces a garbage collection 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏开始的脚本
/// </summary>
public class GameRoot : UnityInstanceBase<GameRoot>
{
    public int helpClosePanelIndex;

    protected override void Awake()
    {
        base.Awake();
        ForInitialize();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HelpDestory());
    }

    IEnumerator HelpDestory()
    {
        yield return new WaitForSeconds(0.2f);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void ForInitialize()
    {
        //将固定面板压在界面栈里面
        UIManager.Instance.PushPanel("SaberPanel");
        UIManager.Instance.PushPanel("HomePanel");
        UIManager.Instance.PushPanel("DailyTaskPanel");
        //弹出最后一个面板
        UIManager.Instance.PopPanel();

        Application.targetFrameRate = 120;
        QualitySettings.shadowDistance = 120f;

        AudioManager.Instance.PlayBGAudio("Bgm");
    }

    // Update is called once per frame
    void Update()
    {
        // helpClosePanelIndex becomes 1 after the first Escape, so the close panel is pushed only
        // once until something sets it back to 0.
        if (Input.GetKeyDown(KeyCode.Escape) && helpClosePanelIndex == 0)
        {
            UIManager.Instance.PushPanel("CloseGamePanel");
            helpClosePanelIndex = helpClosePanelIndex + 1;
        }
    }
}
