/*
 * Runs a level's enemy waves: on Awake it copies the level settings from MediatorTools and builds
 * waveDataDic from the wave groups in SQLite. Each wave number maps to a flat list of enemy IDs,
 * one entry per enemy. GameComing starts the CloneEnemy coroutine chain, which spawns one enemy
 * per interval through ReturnEnemy, then waits WavesWaitTime and moves on through NextWave.
 * EnemyBase reports every death to ForShowEnemyProgress through Current, which returns the level
 * or endless singleton for the current game mode. The level bar empties as enemies die, and an
 * empty bar opens the win panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System.Collections;
using System;
using DG.Tweening;

public class GameComingBase : MonoBehaviour
{
    public string ID;

    //人物的名字
    public string Name;

    //人物的简介
    public string Message;

    //每关限定时间
    public string OverTime;

    //每关限定玩家血量
    public string OverHp;

    //每关限定杀敌数量
    public string OverNum;

    //通关掉落的金币
    public string AwardGold;

    //通关掉落的钻石
    public string AwardDiamond;

    //通关的经验值
    public string AwardExp;

    //关卡显示的时间进度条
    public string OverTimeProgress;

    //关卡显示的血量进度条
    public string OverHpProgress;

    //关卡显示的击杀数量进度条
    public string OverNumProgress;

    //敌人攻击放大系数
    public string EnemyAttackAlpha;
    //敌人防御放大系数
    public string EnemyDefenseAlpha;

    //每关的波数组集（波数组下载波数据）
    public string WavesID;

    //每波之间的等待时间
    public string WavesWaitTime;

    public string waveAttackAlpha;
    public string waveDefenseAlpha;

    //以下为属于波数组部分即WavesGroupCfg表的数据
    public Dictionary<int, List<string>> waveDataDic;
    //储存波数组中波数的数量
    public int waveLenth;

    //枚举来区分游戏模式
    public GameModeEnum Type;

    //委托和事件
    public event HpDelegate LosedEvent;
    //玩家生命值委托
    public delegate void HpDelegate();

    public float birthTimer;
    public float helpBirthTimer;
    /// <summary>
    /// Total of all enemies across every wave; kills count down against it in level mode.
    /// </summary>
    public float AllEnemyNum;
    /// <summary>
    /// Remaining enemies; the progress bar shows this over AllEnemyNum.
    /// </summary>
    private float HelpAllEnemyNum = 0f;
    private float HelpAllEnemyNum02 = 0f;

    float brothEnemyNum02 = 0;
    //改出生组时间的圈数
    public int waveEnemyNum;

    public int helpWaveEnemyNum;
    private int helpWaveNum;
   
    private bool isCanClone;
    /// <summary>
    /// Key into waveDataDic, starting at 1; endless mode sets it back to 1 each loop while
    /// realWaveNum keeps counting for display.
    /// </summary>
    public int waveNum = 1 ;
    //储存怪物生成的数量，判断是否克隆的条件至数组数量
    private int cloneIndex = 0;

    private Image enemyProgressImage;
    private Image enemyProgressImage02;

    protected float bornVecX = 0;
    protected float bornVecY = 0;
    protected float bornVecZ = 0;
    public int realWaveNum = 1;

    private float _helpPassTime;
    private float _helpLeftHp;
    public float _helpPlayerKilledNum;

    public float HelpGamePassTime
    {
        get
        {
            // Seconds since this game's waves began, not since the program started.
            return Time.time - _helpPassTime;
        }
    }

    public float HelpPlayerLeftHp
    {
        get
        {
            return Player.Instance.helpPlayerHp;
        }
    }

    /// <summary>
    /// Only the level and endless modes have an instance; daily task and unknown modes log and
    /// return null, so callers such as EnemyBase's death handler would fail there.
    /// </summary>
    public static GameComingBase Current
    {
        //这里加一个判断类型，来区分当前是哪个类型的游戏，分别实例化
        get
        {
            switch (MediatorTools.Instance.gameModeType)
            {
                case GameModeEnum.LevelGame: return LevelGameComing.Instance;
                case GameModeEnum.EndLessGame: return EndlessGameComing.Instance;
                case GameModeEnum.DailyTaskGame:Debug.LogError("Todo");return null;
                default:
                    Debug.LogError("这里不可以走");
                    return null;
            }
        }
    }
    protected virtual void Awake()
    {
        Initialize();
    }
    private void Initialize()
    {
        ID = MediatorTools.Instance.ID;
        Name = MediatorTools.Instance.Name;
        Message = MediatorTools.Instance.Message;
        OverTime = MediatorTools.Instance.OverTime;
        OverHp = MediatorTools.Instance.OverHp;
        OverNum = MediatorTools.Instance.OverNum;
        AwardGold = MediatorTools.Instance.AwardGold;
        AwardDiamond = MediatorTools.Instance.AwardDiamond;
        AwardExp = MediatorTools.Instance.AwardExp;
        OverTimeProgress = MediatorTools.Instance.OverTimeProgress;
        OverHpProgress = MediatorTools.Instance.OverHpProgress;
        OverNumProgress = MediatorTools.Instance.OverNumProgress;
        EnemyAttackAlpha = MediatorTools.Instance.EnemyAttackAlpha;
        EnemyDefenseAlpha = MediatorTools.Instance.EnemyDefenseAlpha;
        WavesID = MediatorTools.Instance.WavesID;
        WavesWaitTime = MediatorTools.Instance.WavesWaitTime;
        // One wave per '|'-separated group ID; ForSaveAllWaveData relies on this count matching
        // the query results.
        waveLenth = WavesID.Split('|').Length;
        ForReadWaveGroup();
        StartCoroutine(HelpInitialize());
    }

    /// <summary>
    /// The fire panel is looked up 0.6 s later; a kill reported before then would find the progress
    /// image still null.
    /// </summary>
    IEnumerator HelpInitialize()
    {
        yield return new WaitForSeconds(0.6f);
        enemyProgressImage = GameObject.Find("Canvas/FriePanel(Clone)/EnemyProgress/Progress").GetComponent<Image>();
        enemyProgressImage02 = GameObject.Find("Canvas/FriePanel(Clone)/EnemyProgress02/Progress").GetComponent<Image>();
    }

    protected virtual void ForReadWaveGroup()
    {
        List<List<string>> allWaveLists = new List<List<string>>();
        string[] helpWaveIDArry = WavesID.Split('|');
        foreach (var item in helpWaveIDArry)
        {
            // Single quotes in each ID are doubled so the value stays inside the SQL string
            // literal.
            string str = "select * from WaveGroupCfg where ID = '" + item.Replace("'", "''") + "'";
            List<string> list = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, str);
            allWaveLists.Add(list);
        }
        ForSaveAllWaveData(allWaveLists);
    }
    private void ForSaveAllWaveData(List<List<string>> waveLists)
    {
        waveDataDic = new Dictionary<int, List<string>>();
        for (int i = 0; i < waveLenth; i++)
        {
            // Column 1 of each wave group row holds that wave's enemy spec.
            string enemyID = waveLists[i][1];
            HelpForSaveAllWaveData(enemyID, i);
        }
    }

    /// <summary>
    /// Expands a spec like "1001-3|1002-2" into [1001,1001,1001,1002,1002] and adds 5 to
    /// AllEnemyNum; a part with no '-' throws.
    /// </summary>
    private void HelpForSaveAllWaveData(string enemysID, int waveNum)
    {
        List<string> allWaveEnemyNum = new List<string>();
        string[] helpStrArry = enemysID.Split('|');
        foreach (var item in helpStrArry)
        {
            //记录小波数中怪物的数量
            string[] idAndCount = item.Split('-');
            AllEnemyNum += float.Parse(idAndCount[1]);

            for (int i = 0; i < int.Parse(idAndCount[1]); i++)
            {
                allWaveEnemyNum.Add(idAndCount[0]);
            }
        }
        // Set to the running total on every call, so after the last wave it equals the total of
        // all waves.
        HelpAllEnemyNum = AllEnemyNum;
        HelpAllEnemyNum02 = AllEnemyNum;

        // Turns the 0-based loop index into the 1-based key that CloneEnemy and NextWave use.
        waveNum++;
        waveDataDic.Add(waveNum, allWaveEnemyNum);

        Debug.Log("waveNum" + waveNum + "+enemyWaveNum" + allWaveEnemyNum.Count);

    }

    public void ForShowEnemyProgress()
    {
        if (Type == GameModeEnum.LevelGame)
        {
            HelpAllEnemyNum -= 1;
            _helpPlayerKilledNum += 1;
            // E.g. 20 enemies in all, after 5 kills: 15/20 gives 0.75; the kill that reaches 0
            // opens WinPanel.
            enemyProgressImage.fillAmount = (HelpAllEnemyNum / AllEnemyNum);
            if (enemyProgressImage.fillAmount <= 0f)
            {
                Debug.LogError("所有波数打完了，可以执行结算界面了");
                UIManager.Instance.PushPanel("WinPanel");
            }
        }
        else if (Type == GameModeEnum.EndLessGame)
        {
            // Endless mode keeps the bar full, since waves repeat and never run out.
            enemyProgressImage.fillAmount = 1;
        }
    }

    public void ForShowEnemyProgress02()
    {
    }
    /// <summary>
    /// Adds enemies spawned outside the wave lists to both counts; e.g. 15/20 plus 4 becomes 19/24,
    /// so the bar rises.
    /// </summary>
    public void ForShowEnemyProgress(float cloneNum)
    {
        AllEnemyNum += cloneNum;
        HelpAllEnemyNum += cloneNum;
        if (Type == GameModeEnum.LevelGame)
        {
            enemyProgressImage.fillAmount = HelpAllEnemyNum / AllEnemyNum;
            if (enemyProgressImage.fillAmount <= 0f)
            {
                Debug.LogError("所有波数打完了，可以执行结算界面了");
                UIManager.Instance.PushPanel("WinPanel");
            }
        }
        else if(Type == GameModeEnum.EndLessGame)
        {
            return;
        }
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// Loads the prefab named by EnemyCfg's Path column from Resources/Prefabs/GameObject/Enemy and
    /// places it at a random spawn point; a missing row makes the index fail.
    /// </summary>
    protected virtual GameObject ReturnEnemy(string enemyID)
    {
        ForShowEnemyProgress02();

        string sql = "select Path from EnemyCfg where ID = '"+enemyID.Replace("'", "''")+"'";
        List<string> listStr = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,sql);
        string path = listStr[0];
        GameObject go = Resources.Load<GameObject>("Prefabs/GameObject/Enemy/" + path);
        GameObject enemy = GameObject.Instantiate(go);
        // Set after Instantiate, which is why EnemyBase waits a frame before reading its data.
        enemy.transform.GetComponent<EnemyBase>().cloneID = enemyID;
        int vecX = Random.Range(-96, 96);
        float vec02 = Random.Range(0f, 96f);
        Transform[] bornTrans = Plane.Instance.bornTrans;
        int bornIndex = Random.Range(0, bornTrans.Length);
        // Spawns 20 units below the ground; EnemyBase later moves it up to its BornHeight.
        enemy.transform.position = new Vector3(bornTrans[bornIndex].position.x, -20, bornTrans[bornIndex].position.z);
        return enemy;
    }

    #region 关卡基类用到的
    /// <summary>
    /// 克隆敌人
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator CloneEnemy(float time)
    {
        // Each run spawns at most one enemy, then restarts itself by name after time seconds; once
        // the list is used up it waits the wave gap and hands over to NextWave.
        yield return null;
        //获得当前波数
        List<string>  waveList = waveDataDic[waveNum];
        if (cloneIndex < waveList.Count)
        {
                    //调用全部ReturnEnemy实例化之后的对象
                    ReturnEnemy(waveList[cloneIndex++]);
        }
        else
        {
            yield return new WaitForSeconds(float.Parse(WavesWaitTime));
            Debug.LogError("我应该每一波之间只执行一次");
            // Stops the CloneEnemy chain so that NextWave starts the next wave's spawning.
            StopCoroutine("CloneEnemy");
            StartCoroutine("NextWave",time);
        }
        yield return new WaitForSeconds(time);
        StartCoroutine("CloneEnemy", time);
    }
    //克隆出下一波次的怪物
    IEnumerator NextWave(float time)
    {
        yield return null;
        // Moves to the next wave; e.g. with 3 waves, wave 4 is past the end, so level mode stops
        // spawning and endless mode starts again from wave 1 while the shown count goes on to 4.
        waveNum += 1;
        realWaveNum += 1;
        if (waveNum <= waveDataDic.Count)
        {
            cloneIndex = 0;
            StartCoroutine("CloneEnemy", time);
            //执行显示第几波显示波数
            StartCoroutine(ShowRealWaveNumUI(realWaveNum));
        }
        else
        {
            if (Type == GameModeEnum.LevelGame)
            {
                Debug.LogError("所有波数克隆完毕");
                EnemyStopBirth();
            }
            //如果是无尽模式则要反复出生克隆
            else if(Type == GameModeEnum.EndLessGame)
            {
                EnemyStartBirth();
            }
        }
        yield return null;
    }

    IEnumerator ShowRealWaveNumUI(int realWaveNum)
    {
        // Waits 0.1 s, then uses the fire panel's wave text and its ShowWaveText child.
        yield return new WaitForSeconds(0.1f);
        Text _waveText = GameObject.Find("Canvas/FriePanel(Clone)/EnemyProgress/GameLevelWaveText").GetComponent<Text>();
        _waveText.text = "第" + realWaveNum.ToString() + "波";
        Text _showWaveText = _waveText.transform.Find("ShowWaveText").GetComponent<Text>();
        _showWaveText.text = _waveText.text;
       
        // Chained fades blink the wave banner on and off twice, 0.46 s per fade, about 1.84 s in
        // all.
        _showWaveText.DOFade(1f, .46f).OnComplete(()=> {
            _showWaveText.DOFade(0f, .46f).OnComplete(() => {
                _showWaveText.DOFade(1f, .46f).OnComplete(()=> {
                    _showWaveText.DOFade(0f, .46f);
                });
            });
        });
        Debug.LogError("现在是第" + realWaveNum + "波");
    }

    //开始出生
    protected virtual void EnemyStartBirth()
    {
        // Starts from wave 1 with a 2 s gap between spawns; endless mode calls this again after
        // each full loop.
        Debug.LogError("执行敌人开始出生开关");
        isCanClone = true;
        waveNum = 1;

        cloneIndex = 0;
        StartCoroutine("CloneEnemy", 2.0f);
        StartCoroutine(ShowRealWaveNumUI(realWaveNum));
    }

    //停止出生
    protected virtual void EnemyStopBirth()
    {
        Debug.LogError("执行敌人停止出生开关");
        isCanClone = false;
        // Both coroutines were started by name, so stopping them by name ends any pending spawn or
        // wave change.
        StopCoroutine("NextWave");
        StopCoroutine("CloneEnemy");
    }


    /// <summary>
    /// 关卡协程逻辑
    /// </summary>
    public virtual void GameComing()
    {
        Debug.LogError("进入" + Type + "模式的游戏了");
        // Records the start time that HelpGamePassTime subtracts.
        _helpPassTime = Time.time;
        EnemyStartBirth();
        SupplyBoxComing.Instance.ForSupplyBoxComing();
    }
    #endregion
    public virtual void GameLosed()
    {
        // Cancels any pending Invoke calls on this object, then tells subscribers that the game is
        // lost, if there are any.
        CancelInvoke();
        if (LosedEvent != null)
        {
            LosedEvent();
        }
    }
}
