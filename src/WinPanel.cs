/*
 * Runs the level-win screen. On entry it saves preferences for the current game type and slides
 * the panel in. One frame later it scores the level into LevelGameCfg, grants rewards, and shows
 * stars and pass conditions. Level targets come from GameComingBase.Current and player totals from
 * MediatorTools. Both buttons end the level through LevelGameComing and load the Main scene
 * through a LoadingPanel; the continue button also sets isShowStage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System;
using System.Collections.Generic;

public class WinPanel : BasePanel
{

    private CanvasGroup _canvasGroup;


    private void Awake()
    {
        _canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
    }

    override public void OnEnter()
    {
        HelpPlayerPrefs.Instance.ForSavePlayerPrefs (GameComingBase.Current.Type);

        StartCoroutine (ForShowAwardUI());


        // The panel starts at y 1200 and moves to 0 over 1 s, and raycasts are enabled only when
        // the slide completes.
        this.transform.localPosition = new Vector3(0, 1200, 0);

        _canvasGroup.alpha = 1;
        this.transform.DOLocalMoveY(0, 1f)
            .OnComplete
		(
			() =>
		{

                _canvasGroup.alpha = 1;
                _canvasGroup.blocksRaycasts = true;

        }
		);

        // An advert is requested only while the SDK mask flag is off.
        if (!MediaTool.Instance.IsSDKMask)
        {
            SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert,AwardType.None,"true",PanelType.None,0,0);
        }
    }

    override public void OnPause()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    override public void OnResume()
    {
        _canvasGroup.blocksRaycasts = true;
    }

    override public void OnExit()
    {
        // Alpha and raycast blocking are cleared only after the 1 s upward slide.
        this.transform.DOLocalMoveY(1200, 1f)
            .OnComplete
		(
        
		() =>
		{
        
                _canvasGroup.alpha = 0;
                _canvasGroup.blocksRaycasts = false;
            

        
		}
        
		);

    }

    public void ForPushPanel(string panelType)
    {
    }


    public void ForCloseBut()
    {

        Debug.LogError ("我执行回到主界面的 loadingPanel了");

        // Ends the level through GameLosed, resets loadMainIndex and sets sceneName to Main, then
        // spawns a LoadingPanel from Resources that loads Main.
        LevelGameComing.Instance.GameLosed ();

        MediatorTools.Instance.loadMainIndex = 0;

        MediatorTools.Instance.sceneName = "Main";

        GameObject loadingPanel = Instantiate (Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));

        loadingPanel.GetComponent<LoadingPanel> ().ForLoadingImage ("Main");



    }


    public void ForGoonBut()
    {

        // Differs from ForCloseBut only in setting isShowStage to true before the same return to
        // Main.
        MediatorTools.Instance.isShowStage = true;

        Debug.LogError ("我执行回到主界面的 loadingPanel了");

        LevelGameComing.Instance.GameLosed ();

        MediatorTools.Instance.loadMainIndex = 0;

        MediatorTools.Instance.sceneName = "Main";

        GameObject loadingPanel = Instantiate (Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));

        loadingPanel.GetComponent<LoadingPanel> ().ForLoadingImage ("Main");



    }






    IEnumerator ForShowAwardUI()
    {
        // Yielding null moves the database writes and UI updates to the frame after OnEnter.
        yield return null;

        var isFirstWin = ForSaveSqlite ();

        Debug.LogError ("我执行结算了");
    }

    //第一次胜利给奖励，以后就不给
    private bool SqlitePlayerAward(string levelID)
    {
        string isPassString = "0";

        // The cached totals are parsed first, so non-numeric values throw before the IsPass query
        // runs.
        var playerExpInt = int.Parse (MediatorTools.Instance.playerExp);
        var playerGoldNumInt = int.Parse (MediatorTools.Instance.playerGoldNum);
        var playerDiamondNum = int.Parse (MediatorTools.Instance.playerDiamondNum);

        Debug.LogError ("只有这一关第一次打的时候 才可以给奖励 否则不可以");
        //先判断这一关是否是第一次玩
        string useString = string.Empty;
        useString = "select IsPass from LevelGameCfg where ID = \'" + levelID + "\'";

        var strList = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,useString);

        // Keeps the last row's IsPass. With no rows it stays "0", so a level missing from
        // LevelGameCfg is treated as a first win.
        foreach (string s in strList)
        {
            isPassString = s;
        }

        // A first win pays AwardExp, AwardGold and AwardDiamond and returns true. A repeat ("1")
        // pays only AwardExp and returns false. Any other value logs and returns false with no
        // award.
        if (isPassString == "0")
        {
            Debug.LogError ("第一次胜利 给奖励");

            AwardPlayerTools.Instance.ForAwardPlayerSqlite(MediatorTools.Instance.AwardExp, MediatorTools.Instance.AwardGold, MediatorTools.Instance.AwardDiamond);

            return true;

        }
        else if (isPassString == "1")
        {
            Debug.LogError ("不是第一次胜利 不给奖励只给经验");

            string playerExpChange = (playerExpInt + int.Parse(MediatorTools.Instance.AwardExp)).ToString();

            Debug.LogError (playerExpChange + "--");

            AwardPlayerTools.Instance.ForAwardPlayerSqlite (MediatorTools.Instance.AwardExp, "0", "0");

            return false;
        }
        else
        {
            Debug.LogError ("IsPass 为空 出错" );
        }

        Debug.LogError ("这里不可以走");

        return false;
    }

    private void ForShowPassUI(bool timeBool,bool hpBool,bool killedBool)
    {
        Debug.LogError ("我执行结算了");
        Text passTimeText = this.transform.Find ("ShowData/ShowPassUI/TimeText").GetComponent<Text> ();
        Text passHpText = this.transform.Find ("ShowData/ShowPassUI/HpText").GetComponent<Text> ();
        Text passKilledText = this.transform.Find ("ShowData/ShowPassUI/KilledText").GetComponent<Text> ();

        //接下来赋值
        passTimeText.text = "在" +GameComingBase.Current.OverTime+"s内通过";
        passHpText.text = "通过血量不低于"+GameComingBase.Current.OverHp;
        passKilledText.text = "击杀"+GameComingBase.Current.OverNum+"个怪物";


        // Each tick is set both ways, so the marks reflect this win only.
        if (timeBool)
        { 
            passTimeText.transform.Find ("UpRight").gameObject.SetActive (true);
        }
        else
        { 
            passTimeText.transform.Find ("UpRight").gameObject.SetActive (false);
        }

        if (hpBool)
        { 
            passHpText.transform.Find ("MidRight").gameObject.SetActive (true);
        }
        else
        { 
            passHpText.transform.Find ("MidRight").gameObject.SetActive (false);
        }

        if (killedBool)
        { 
            passKilledText.transform.Find ("DownRight").gameObject.SetActive (true);
        }
        else
        { 
            passKilledText.transform.Find ("DownRight").gameObject.SetActive (false);
        }
    }


    private bool ForSaveSqlite()
    {
        int starNum = 0;
 
        string idString = GameComingBase.Current.ID;
        string overTimeString =GameComingBase.Current.OverTime;
        string overHpString = GameComingBase.Current.OverHp;
        string overNumString = GameComingBase.Current.OverNum;
        string useString = string.Empty;
        string useProgress = "1";

        //第一次胜利，判断奖励
        bool isAward = SqlitePlayerAward (idString);

        // Each condition below sets its progress column to '1' and adds one star. Time passes when
        // HelpGamePassTime is at most OverTime (45.2 against "60" passes). Hp passes when
        // HelpPlayerLeftHp is at least OverHp, and kills pass when _helpPlayerKilledNum is at
        // least OverNum. float.Parse throws on non-numeric targets.
        bool isSaveTime = false;
        bool isLeftHp = false;
        bool isSaveKilled = false;

        //存储时间
        if (GameComingBase.Current.HelpGamePassTime <= float.Parse(overTimeString))
        {

            useString = "update LevelGameCfg set OverTimeProgress = \'" + useProgress+"\' where ID = \'" + idString + "\'";

            SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);
            Debug.LogError ("时间条件通过了");
            isSaveTime = true;
            starNum++;
        }

        //存储血量

        if (GameComingBase.Current.HelpPlayerLeftHp >= float.Parse(overHpString))
        {
            useString = "update LevelGameCfg set OverHpProgress = \'" + useProgress+"\' where ID = \'" + idString + "\'";
            SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);
            Debug.LogError ("血量条件通过了");
            isLeftHp = true;
            starNum++;
        }

        //存储击杀
        if (GameComingBase.Current._helpPlayerKilledNum >= float.Parse(overNumString))
        {

            useString = "update LevelGameCfg set OverNumProgress = \'" + useProgress+"\' where ID = \'" + idString + "\'";
            SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);
            Debug.LogError ("击杀数量够了");
            isSaveKilled = true;
            starNum++;

        }

        // Progress columns are only ever set to '1' here, so a condition missed this time keeps
        // its value from an earlier win.
        useString = "update LevelGameCfg set IsPass='1' where ID = \'" + idString + "\'";
        SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);


        // Daily task data is refreshed after the level row is marked passed.
        HelpCheckDailyData.Instance.ForHelpReadSaveDailyTaskData();

        DebugTool.Debuger.LogError("我执行了？？》？？ssasdasdasdasffffffffea");


        // starNum runs from 0 to 3, one per condition met.
        HelpShowWinPanelStarNum(starNum);

        ForShowPassUI(isSaveTime,isLeftHp,isSaveKilled);


        // Returns whether this was a first win; ForShowAwardUI keeps it in isFirstWin.
        return isAward;
    }

    //显示多少颗星星
    private void HelpShowWinPanelStarNum(int starNum)
    {
        GameObject star01 = this.transform.Find ("ShowUI/StartBack/Start01").gameObject;
        GameObject star02 = this.transform.Find ("ShowUI/StartBack/Start02").gameObject;
        GameObject star03 = this.transform.Find ("ShowUI/StartBack/Start03").gameObject;
        // Stars are only switched on, never off. starNum comes from ForSaveSqlite, so it is always
        // 0 to 3; for example, 2 lights Start01 and Start02.
        switch (starNum)
        {
        case 0:
            break;
        case 1:
            star01.SetActive (true);
            break;
        case 2:
            star01.SetActive (true);
            star02.SetActive (true);
            break;
        case 3:
            star01.SetActive (true);
            star02.SetActive (true);
            star03.SetActive (true);
            break;
        default:
            break;
        }
    }
}
