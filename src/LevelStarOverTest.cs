/*
 * Debug key handler for level star progress in the LevelGameCfg table. A counter of big and small
 * level numbers walks 1-1 to 5-8. Q writes full progress and H one progress flag for the current
 * row; NextLevel then refreshes that row's level card and advances the counter. A writes zeros to
 * every row from 1-1, and Space clears PlayerPrefs before doing the same.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStarOverTest : UnityInstanceBase<LevelStarOverTest>
{
    //关注事件类
    public delegate void LevelPass();
    /// <summary>
    /// Raised after every card refresh and once more at the end of ResumeLevel. It is invoked
    /// directly, so a handler must be attached before any of these keys is pressed, or the call
    /// throws.
    /// </summary>
    public event LevelPass PassEvent;

    //获取父物体
    private Transform content;

    /// <summary>
    /// Current level as big-small, with big in 1..5 and small in 1..8. The Q, H and reset paths
    /// read it, and NextLevel moves it.
    /// </summary>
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

        if (Input.GetKeyDown(KeyCode.Space))
        {
            //回复所有
            Debug.LogError("调用销毁了+++");
            // Space differs from A only in these steps, which run before the database reset.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();//垃圾回收
            PlayerPrefs.DeleteAll();
            Debug.LogError("删除所有注册表数据");

            ResumeLevel();

        }

        //执行通关一次
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Progress is written for the row at the counter, which starts at 1-1 and moves one
            // level per press.
            string key = bigNum.ToString() + "-" + smallNum.ToString();
            string str = "update LevelGameCfg set OverTimeProgress='1' , OverHpProgress='1' , OverNumProgress='1'where ID = '" + key + "'";
            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, str);
            NextLevel(bigNum, smallNum);

        }
        //执行回复数据
        if (Input.GetKeyDown(KeyCode.A))
        {
            //回复所有
            ResumeLevel();

        }

        //执行通关一星
        if (Input.GetKeyDown(KeyCode.H))
        {
            print("我执行通关一星");
            string key = bigNum.ToString() + "-" + smallNum.ToString();
            // One star: only OverNumProgress is set, and the other two columns are cleared.
            string str = "update LevelGameCfg set OverTimeProgress='0' , OverHpProgress='0' , OverNumProgress='1'where ID = '" + key + "'";
            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, str);
            NextLevel(bigNum, smallNum);

        }

    }

    private void NextLevel(int bigLevel, int smallLevel)
    {
        // Levels run from 1-1 to 5-8. Once bigNum passes 5, nothing further is refreshed or
        // advanced.
        if (bigNum > 5)
        {
            return;
        }
        //一次回复一个卡片
        ResumeSqlite(bigLevel, smallLevel);

        //执行junpleft后要变换显示盒子
        smallNum += 1;
        // Example: from 1-8, smallNum becomes 9, so bigNum moves to 2 and smallNum back to 1,
        // giving 2-1.
        if (smallNum > 8)
        {
            bigNum += 1;
            if (bigNum > 5)
            {
                Debug.LogError("通关了。。。执行通关程序，return");
                // This return skips the reset of smallNum, so after 5-8 the counter stays at 6-9.
                return;
            }
            smallNum = 1;
        }
        string key = bigNum.ToString() + "-" + smallNum.ToString();
        Debug.LogError("解锁下一关" + key + string.Empty);

    }

    private void ResumeSqlite(int bigLevel, int smallLevel)
    {
        string key = bigLevel.ToString() + "-" + smallLevel.ToString();
        Debug.LogError("我直接通过" + key + "关卡了");

        // Needs the level panel open in the scene; otherwise Find returns null and reading
        // transform throws.
        content = GameObject.Find("Canvas/LevelPanel(Clone)/LevelImageBack/LeftBack/ViewPort/Content").transform;
        string sqlText = "select * from LevelGameCfg where  ID= '" + bigLevel.ToString()
                             + "-" + smallLevel.ToString() + "'";
        List<string> playerValue = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, sqlText);
        // Cell paths embed both numbers; for example, level 2-3 is looked up as
        // LevelBigCell(Clone)2/ShowCellPanel/LevelSmallCell(Clone)2-3.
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
        // 64 passes from 1-1; those after 5-8, the last level, change nothing.
        for (int i = 0; i < 64; i++)
        {
            string key = bigNum.ToString() + "-" + smallNum.ToString();
            string str = "update LevelGameCfg set OverTimeProgress='0' , OverHpProgress='0' , OverNumProgress='0' where ID = '" + key + "'";
            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, str);
            NextLevel(bigNum, smallNum);
        }
        // Needed because the loop leaves the counter at 6-9.
        bigNum = 1;
        smallNum = 1;
        Debug.LogError("执行所有数据回复");
        PassEvent();
    }
}
