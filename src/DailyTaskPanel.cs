/*
 * Daily task panel that slides in from the left and, on its first entry per panel instance, fills
 * its content list with task cards. ForEveryDayResume compares the date stored in PlayerPrefs with
 * today and, on a new day, wipes all PlayerPrefs and marks the tasks for a fresh draw.
 * ForCloneDailyCard then either draws new random task IDs and saves them under keys 1 to 3, or
 * re-clones the saved IDs. Entering and resuming also refresh the HomePanel's player panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskPanel : BasePanel
{
    private CanvasGroup _canvasGroup;

    Transform _content;
    /// <summary>
    /// 每天显示一次
    /// </summary>
    int cloneIndex = 0;

    /// <summary>
    /// 每日任务的全部表的天数
    /// </summary>
    int radDayLength = 6;

    /// <summary>
    /// 每次显示随机个数
    /// </summary>
    int radNum = 3;

    public DailyTaskPanel()
    {
    }

    private void Awake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        _content = transform.Find("ShowTaskImageBack/View/Content");
    }

    public override void OnEnter()
    {
        // Starts 1300 units left of centre and slides to x 0 in 0.1 s; raycasts are only enabled
        // once the slide completes.
        transform.localPosition = new Vector3(-1300, 0, 0);
        _canvasGroup.alpha = 1;
        transform.DOLocalMoveX(0, 0.1f).OnComplete(() =>
            {
                _canvasGroup.alpha = 1;
                _canvasGroup.blocksRaycasts = true;
            });

        // Post-increment: the check sees 0 only on the first entry, after which cloneIndex is 1 or
        // more and every later entry returns here.
        if (cloneIndex++ != 0)
        {
            return;
        }
        //第二天执行的类似跨天重置功能
        ForEveryDayResume();
        // Finds the home panel by its instantiated name so its player panel is refreshed after the
        // daily setup.
        HomePanel temp = GameObject.Find("HomePanel(Clone)").GetComponent<HomePanel>();
        if (temp != null)
        {
            temp.ForUpdatePlayerPanel();
        }
    }

    public override void OnPause()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    public override void OnResume()
    {
        _canvasGroup.blocksRaycasts = true;

        //刷新玩家面板
        HomePanel temp = GameObject.Find("HomePanel(Clone)").GetComponent<HomePanel>();
        if (temp != null)
        {
            temp.ForUpdatePlayerPanel();
        }
    }

    public override void OnExit()
    {
        _canvasGroup.alpha = 0;

        // Alpha drops at once while the panel slides back to -1300; raycasts stay on until the
        // slide completes.
        transform.DOLocalMoveX(-1300, 0.1f).OnComplete(() =>
          {
              _canvasGroup.blocksRaycasts = false;
          });
    }

    public void ForPushPanel(string panelType)
    {
    }

    public void ForCloseBut()
    {
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 每次克隆不同的类型,并防止界面反复遍历
    /// </summary>
    private void ForEveryDayResume()
    {
        System.DateTime todayTime = System.DateTime.Now;
        if (!PlayerPrefs.HasKey("DayTime"))
        {
            // The first run stores today's date, so the comparison below matches and no reset
            // happens.
            PlayerPrefs.SetString("DayTime", todayTime.Date.ToString());
        }
        if (PlayerPrefs.GetString("DayTime") == todayTime.Date.ToString())
        {
            Debug.LogError("只克隆一次，还是那几个ID的任务Card显示");
        }
        else
        {
            /// 清除信息
            PlayerPrefs.DeleteAll();
            Debug.LogError("第二天到了+++++++++++++随机克隆三个每日任务Card");
            //刷新信息

            PlayerPrefs.SetString("DayTime", todayTime.Date.ToString());

            // IsClone set to false makes ForCloneDailyCard draw new tasks; DeleteAll above also
            // removed every other saved key, including the previous day's task IDs and award
            // flags.
            PlayerPrefs.SetString("IsClone", "false");
        }
        //随机克隆
        ForCloneDailyCard();//调用克隆方法克隆三个
    }

    private void ForCloneDailyCard()
    {
        // A missing IsClone key counts as not yet cloned, as on the very first run.
        if ((!PlayerPrefs.HasKey("IsClone")) || PlayerPrefs.GetString("IsClone") == "false")
        {
            int indexItem = 1;

            // Draws radNum (3) values from radDayLength (6). Each value is appended to "100", so 4
            // gives "1004".
            int[] radArr = RandomTools.Instance.GetRandomSequence(radDayLength, radNum);

            foreach (int item in radArr)
            {
                string temp = "100" + item.ToString();
                bool isFrist = true;
                //克隆出来了
                Ctrl.Instance.ForCloneDailyTaskCard(temp, _content, isFrist);
                // 写入到PlayerPerfs
                PlayerPrefs.SetString(indexItem.ToString(), temp);
                // Each drawn ID also gets its own isDailyAward flag, starting at false.
                PlayerPrefs.SetString("isDailyAward" + temp, "false");
                //指数递增
                indexItem++;
            }
            // Once true, later fills on the same day reload the saved IDs instead of drawing
            // again.
            PlayerPrefs.SetString("IsClone", "true");
        }
        else
        {
            //直接从PlayerPrefs取值ID,获取出来进行克隆
            for (int i = 1; i <= radNum; i++)
            {
                // Model.ForResumeDailyTaskProgress only resets LimitProgress when this flag is
                // true, so reloaded cards keep their progress.
                bool isFrist = false;
                Ctrl.Instance.ForCloneDailyTaskCard(PlayerPrefs.GetString(i.ToString()), _content, isFrist);
            }
        }
    }
}
