/*
 * Fills one daily-task card from configuration and grants its reward once progress is complete.
 * Awake hides the completion backing and starts a coroutine. The coroutine waits one frame, reads
 * the task row for ID through Model.Instance.ReadDailyTaskCfg and copies its columns into the
 * public string fields. ForResumeShowUI then writes those fields into the child Text and Slider
 * widgets. When progress reaches 1, the backing is shown and ForDailyAward checks a PlayerPrefs
 * flag keyed by ID, so the reward is paid only while that flag is missing or "false".
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DailyCard : UnityInstanceBase<DailyCard>
{

    //构成已有
    public bool isFrist;
    /// <summary>
    /// ID and isFrist must be set before the coroutine resumes, since both are passed to
    /// ReadDailyTaskCfg. ID is also the key into its result and the suffix of the PlayerPrefs award
    /// flag.
    /// </summary>
    public string ID;
    public string Name; //名称
    public string Desc; //描述
    /// <summary>
    /// The reward and progress values stay as the strings taken from the config row, and a reward
    /// of "0" hides its icon.
    /// </summary>
    public string AwardExpNum; //奖励经验数量
    public string AwardGoldNum; //奖励金币数量
    public string AwardDiamondNum; //奖励钻石数量
    public string LimitGamesType; //限制的游戏模式
    public string LimitWeaponType; //限制的武器类型
    public string LimitEnemysID; //限制的敌人ID
    public string LockStyle; //封锁方式
    /// <summary>
    /// Parsed as a float in ForResumeShowUI, where a value of 1 or more counts as complete.
    /// </summary>
    public string LimitProgress; //到目前的进度

    GameObject _prassBack;


    protected override void Awake()
    {
        base.Awake();

        // Stays hidden until ForResumeShowUI finds the task complete.
        _prassBack = transform.Find("OverProgress/PrassBack").gameObject;
        _prassBack.SetActive(false);
        StartCoroutine(InitializeSqlite());


    }

    IEnumerator InitializeSqlite()
    {
        // Waiting one frame gives code that sets ID and isFrist right after creating the card the
        // chance to do so before the lookup.
        yield return null;
        Dictionary<string, List<string>> _dailyDic = Model.Instance.ReadDailyTaskCfg(ID, isFrist);
        // Column 0 is not read here. Columns 1 to 10 map in order onto Name through LimitProgress,
        // so the row needs at least 11 entries.
        Name = _dailyDic[ID][1];
        Desc = _dailyDic[ID][2];
        AwardExpNum = _dailyDic[ID][3];
        AwardGoldNum = _dailyDic[ID][4];
        AwardDiamondNum = _dailyDic[ID][5];
        LimitGamesType = _dailyDic[ID][6];
        LimitWeaponType = _dailyDic[ID][7];
        LimitEnemysID = _dailyDic[ID][8];
        LockStyle = _dailyDic[ID][9];
        LimitProgress = _dailyDic[ID][10];

        ForResumeShowUI();

    }

    private void ForResumeShowUI()
    {
        transform.Find("TitleBack/TitleName").GetComponent<Text>().text = Name;
        transform.Find("MessageText").GetComponent<Text>().text = Desc;
        // Only a value of exactly "0" hides the icon, by deactivating the Text's parent. Any other
        // value is shown with an X prefix, so "50" becomes "X50".
        if (AwardExpNum != "0")
        {
            transform.Find("DownBack/AwardExpIcon/Text").GetComponent<Text>().text = "X" + AwardExpNum;
        }
        else
        {
            transform.Find("DownBack/AwardExpIcon/Text").GetComponent<Text>().transform.parent.gameObject.SetActive(false);
        }
        if (AwardGoldNum != "0")
        {

            transform.Find("DownBack/AwardGoldIcon/Text").GetComponent<Text>().text = "X" + AwardGoldNum;
        }
        else
        {
            transform.Find("DownBack/AwardGoldIcon/Text").GetComponent<Text>().transform.parent.gameObject.SetActive(false);
        }
        if (AwardDiamondNum != "0")
        {
            transform.Find("DownBack/AwardDiamondIcon/Text").GetComponent<Text>().text = "X" + AwardDiamondNum;
        }
        else
        {
            transform.Find("DownBack/AwardDiamondIcon/Text").GetComponent<Text>().transform.parent.gameObject.SetActive(false);
        }


        // float.Parse throws on non-numeric text. For example, "0.5" fills half of a 0–1 slider
        // and pays nothing, while "1" shows the backing and goes on to ForDailyAward.
        float prass = float.Parse(LimitProgress);
        transform.Find("OverProgress").GetComponent<Slider>().value = prass;

        if (prass >= 1)
        {
            _prassBack.SetActive(true);
            ForDailyAward();

        }

    }

    /// <summary>
    /// 每日任务 的完成进度 和给奖励
    /// </summary>
    private void ForDailyAward()
    {
        DateTime _nowTime = DateTime.Now;
        string _nowTimeStr = _nowTime.Date.ToString();

        // The flag is set to "true" before the reward is given, so a later pass for the same ID
        // only logs and pays nothing again.
        if (!PlayerPrefs.HasKey("isDailyAward" + ID) || PlayerPrefs.GetString("isDailyAward" + ID) == "false")
        {
            MessageTool.ShowMessage("任务达成~！", ColorType.White, 0.5f, 1f);
            // TimerManager delays the gain message by 0.5 s so it follows the completion message.
            // It reports only the gold amount.
            TimerManager.instance.Invoke(0.5f, () =>
            {
                MessageTool.ShowMessage("获得金币x" + AwardGoldNum, ColorType.Green, 1f, 1f);
            });

            //如果没有这个东西 或者没有false只有 这代表这个任务没有给奖励只需要给奖励
            Debug.LogError("还没给奖励，给奖励");

            PlayerPrefs.SetString("isDailyAward" + ID, "true");

            //给奖励
            AwardPlayerTools.Instance.ForAwardPlayerSqlite(AwardExpNum, AwardGoldNum, AwardDiamondNum);

            // Called after ForAwardPlayerSqlite, so the panel refresh runs after the reward has
            // been written.
            HomePanel.Instance.ForUpdatePlayerPanel();

        }
        else
        {
            Debug.LogError("已经给过奖励了");
        }
    }

    private void HelpOverProgress()
    {

        Dictionary<string, List<string>> _dailyDic = Model.Instance.ReadDailyTaskCfg(ID, false);
        string _grop = _dailyDic[ID][6];

        string[] _result = _grop.Split('|');
        string _Result1 = string.Empty;
        string _Result2 = string.Empty;
        if (_result.Length == 1)
        {
            //1 有一组
            _Result1 = _result[0];
        }
        else if (_result.Length == 2)
        {
            //2 有两组
            _Result1 = _result[0];
            _Result2 = _result[1];
        }
        else
        {
            Debug.LogError("不允许出现2个以上或者无值,对于LimitWeaponType");
        }

        string[] _Result1Grop = _Result1.Split('-');
        string[] _Result2Grop = _Result2.Split('-');

        int Result1GropNum = int.Parse(_Result1Grop[1]);
        int Result2GropNum = _Result2Grop.Length > 1 ? int.Parse(_Result2Grop[1]) : 0;
        int AllGropNum = Result1GropNum + Result2GropNum;

        float AllPlayNum = 0;
        string _levelNum = PlayerPrefs.GetString("LevelGameNum");
        if (_levelNum != string.Empty)
        {
            //有值的情况下
            AllPlayNum += float.Parse(PlayerPrefs.GetString("LevelGameNum"));
        }

        string _endlessNum = PlayerPrefs.GetString("EndLessGameNum");
        if (_endlessNum != string.Empty)
        {
            //有值的情况下
            AllPlayNum += float.Parse(PlayerPrefs.GetString("EndLessGameNum"));
        }

        float JinDu = (AllPlayNum / AllGropNum);
    }




}
