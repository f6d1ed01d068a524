/*
 * Shows the seven-day sign-in panel and keeps its state in the SignData table. SignNum counts the
 * days signed and NowSignData holds the date of the last sign. On the first entry the panel clones
 * the seven award items and restores the ticks. The sign button advances the count once per
 * calendar day and grants that day's configured reward through AwardPlayerTools. A finished week
 * is reset only on the panel's first entry on a later day.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class SignPanel : BasePanel
{

    private CanvasGroup _canvasGroup;

    private int cloneIndex = 0;

    private void Awake()
    {
        _canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
    }

    override public void OnEnter()
    {

        _canvasGroup.alpha = 1;
        // Pops the panel to 1.1 scale and back over two 0.08 s tweens. Input is enabled only after
        // the first tween finishes.
        this.transform.DOScale(Vector3.one * 1.1f, 0.08f).OnComplete
            (
             () =>
             {
                 this.transform.DOScale(Vector3.one, 0.08f);

                 _canvasGroup.blocksRaycasts = true;
             }
            );
        // The post-increment lets only the first entry fall through, so award items are cloned and
        // ticks restored once per panel instance.
        if (cloneIndex++ != 0)
        {
            return;
        }

        for (int i = 1; i <= 7; i++)
        {
            Transform findThisTran = this.transform.Find("BackImage/AwardImage/ShowAward0"+i);
            // Slot ShowAward0i gets award ID "100"+i, so slots 01 to 07 map to IDs 1001 to 1007.
            Ctrl.Instance.ForCloneSignAward ("100" +i,findThisTran);
        }

        ForResumeSign();
    }

    /// <summary>
    /// 界面暂停
    /// </summary>
    override public void OnPause()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// 界面激活
    /// </summary>
    override public void OnResume()
    {
        _canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 界面不显示
    /// </summary>
    override public void OnExit()
    {
        // Hides at once with no tween, unlike the scaled entry.
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;

    }

    public void ForPushPanel(string panelType)
    {
        // Always pushes SignOverPanel, whatever panelType holds.
        UIManager.Instance.PushPanel("SignOverPanel");
    }





    /// <summary>
    /// 回复玩家的签到信息
    /// </summary>
    private void ForResumeSign()
    {
        var nowTime = DateTime.Now;
        string useString = string.Empty;
        useString = "select SignNum from SignData ";

        var strList = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,useString);

        // A finished week is reset to zero only once the stored date differs from today; the ticks
        // below then show the reset count.
        if (strList[0] == "7")
        {
            useString = "select NowSignData from SignData ";

            var dateList = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,useString);

            //这个的作用是为了更换日期，使玩家可以重新签到
            if (dateList[0]!= nowTime.Date.ToString())
            {
                Debug.LogError("更新7天签到");
                // Both columns become "0". With SignNum at 0, the next press takes the first-sign
                // branch, which does not look at the date.
                useString = "update SignData set SignNum = \'0\'"+",NowSignData = \'0\'";

                SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update,useString);
                strList[0] = "0";
            }
        }

        ShowSignOverRight(strList[0]);
    }

    private void ShowSignOverRight(string signNum)
    {
        Debug.LogError("显示这么多个已经签到的对勾" + signNum);
        // Ticks are only switched on, up to signNum, never off. A value of "0" shows none, and
        // int.Parse throws on non-numeric text.
        for (int i = 1; i <=int.Parse(signNum); i++)
        {
            this.transform.Find("BackImage/RightImage/Sign0" + i).gameObject.SetActive(true);
        }
    }



    public void ForSignBut()
    {
        this.transform.DOScale(Vector3.one * 1.06f, 0.08f).OnComplete
            (
             () =>
             {
                 this.transform.DOScale(Vector3.one, 0.06f);
             }
            );

        var nowTime = DateTime.Now;

        string useString = string.Empty;
        useString = "select SignNum from SignData ";

        var strList = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,useString);

        // SignNum "0" means a fresh week: day 1 is stored with today's date and rewarded without
        // checking the date.
        if (strList[0] == "0")
        {
            Debug.LogError("一次都没有签到过");

            useString = "update SignData set SignNum = \'1" + "\',NowSignData = \'" + nowTime.Date+"\'";

            SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update,useString);

            ForGiveSignAward(1);

        }
        else
        {
            useString = "select NowSignData from SignData ";

            var dateList = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select,useString);

            // Any stored date other than today advances the count, however many days were skipped.
            // For example, SignNum "3" from an earlier day becomes 4 and grants day 4. The date is
            // stored and compared in the same DateTime text form, so a second press the same day
            // fails here.
            if (dateList[0] != nowTime.Date.ToString() && strList[0] != "7")
            {


                var numreplace = int.Parse(strList[0]);

                ++numreplace;

                useString = "update SignData set SignNum = \'" + numreplace+"\',NowSignData = \'"+nowTime.Date+"\'";

                SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update,useString);


                ForGiveSignAward(numreplace);


            }
            else
            {
                // Reached on a second press the same day, and also once SignNum is 7, until
                // ForResumeSign resets the week.
                MessageTool.ShowMessage("今天已经签到过的了!", ColorType.White, 0.5f, 1f);
                Debug.LogError("已经签到过了或者7天已经签到完成，等第二天更新");
                return;
            }
        }

    }

    //根据玩家的id或者天数给予奖励
    private void ForGiveSignAward(int signDay)
    {
        Debug.LogError("给第"+signDay+"天奖励");
        ShowSignOverRight(signDay.ToString());

        // Day N reads config ID "100"+N. Entries 1, 2 and 3 of that row are passed on as the exp,
        // gold and diamond amounts.
        string ID = "100" + signDay;
        var signCfg = Model.Instance.ReadSignCfg(ID);

        var expItems = signCfg[ID][1];
        var goldItems = signCfg[ID][2];
        var diamondItems = signCfg[ID][3];

        //奖励逻辑
        AwardPlayerTools.Instance.ForAwardPlayerSqlite(expItems,goldItems,diamondItems);

        HomePanel.Instance.ForUpdatePlayerPanel();

        MessageTool.ShowMessage("签到奖励金币x" + goldItems, ColorType.Blue, 1.2f, 1f);


        // An advert is requested only while the SDK mask flag set from DoResponse is off.
        if (!MediaTool.Instance.IsSDKMask)
        {
            SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert,AwardType.None,"true",PanelType.None,0,0);
        }


    }

    public void ForCloseBut()
    {
        UIManager.Instance.PopPanel();
    }




}
