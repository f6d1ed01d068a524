using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Developer keys: O marks the current level passed and moves on, and Space resets pass flags.
/// </summary>
public class LevelIsPassOverTest : UnityInstanceBase<LevelIsPassOverTest>
{
    //关注事件类
    public delegate void LevelPass();
    public event LevelPass PassEvent;

    //获取父物体
    private Transform content;

    private int bigNum = 1;
    private int smallNum = 1;

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            // Level IDs are "big-small", so big 2 and small 3 give "2-3".
            string key = bigNum.ToString() + "-" + smallNum.ToString();
            string str = "update LevelGameCfg set IsPass='1' where ID = '" + key + "'";
            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, str);
            NextLevel(bigNum, smallNum);

        }



        if (Input.GetKeyDown(KeyCode.Space))
        {
            //回复所有
            ResumeLevel();
        }

    }

    /// <summary>
    /// This refreshes the card for the given level, then advances smallNum through 1..8 and bigNum
    /// after each 8. Past 5-8, the last level, it does nothing.
    /// </summary>
    private void NextLevel(int bigLevel, int smallLevel)
    {
        if (bigNum > 5)
        {
            return;
        }
        //一次回复一个卡片
        ResumeSqlite(bigLevel, smallLevel);

        //执行junpleft后要变换显示盒子
        smallNum += 1;
        if (smallNum > 8)
        {
            bigNum += 1;
            if (bigNum > 5)
            {
                Debug.LogError("通关了。。。执行通关程序，return");
                return;
            }
            smallNum = 1;
        }
        string key = bigNum.ToString() + "-" + smallNum.ToString();
    }

    private void ResumeSqlite(int bigLevel, int smallLevel)
    {
        string key = bigLevel.ToString() + "-" + smallLevel.ToString();

        // The level panel must be open. Otherwise Find returns null and .transform throws.
        content = GameObject.Find("Canvas/LevelPanel(Clone)/LevelImageBack/LeftBack/ViewPort/Content").transform;
        string sqlText = "select * from LevelGameCfg where  ID= '" + bigLevel.ToString()
                             + "-" + smallLevel.ToString() + "'";
        List<string> playerValue = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, sqlText);
        Transform smallPanel = content.Find("LevelBigCell(Clone)" + bigLevel.ToString() + "/ShowCellPanel/LevelSmallCell(Clone)" + bigLevel.ToString() + "-" + smallLevel.ToString());
        smallPanel.GetComponent<LevelSmallCell>().GetMyValue(playerValue);

        //所有数据需要一次取出
        PassEvent();

    }

    /// <summary>
    /// 关卡信息回复
    /// </summary>
    private void ResumeLevel()
    {
        // The reset runs from 1-1 and leaves the counter there for the next pass.
        bigNum = 1;
        smallNum = 1;
        // Each pass resets the row at the current position, refreshes its card and advances, so
        // the 40 passes cover 1-1 to 5-8.
        for (int i = 0; i < 40; i++)
        {
            string key = bigNum.ToString() + "-" + smallNum.ToString();
            string str = "update LevelGameCfg set IsPass='0' where ID = '" + key + "'";
            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, str);
            NextLevel(bigNum, smallNum);
        }
        bigNum = 1;
        smallNum = 1;
        Debug.LogError("执行所有数据回复");
        // PassEvent is invoked without a null check, so it needs a subscriber.
        PassEvent();
    }

}
