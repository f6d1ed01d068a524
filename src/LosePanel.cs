/*
 * Game-over panel that saves progress as it slides in and then freezes time. Entering saves
 * PlayerPrefs for the current game type, writes gold and daily-task data, and may request an
 * advert. Its buttons reset timeScale and then either swap to HomePanel on the stack or end the
 * level and load Game or Main through a new loading panel.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 游戏失败界面
/// </summary>
public class LosePanel : BasePanel {
  private CanvasGroup _canvasGroup;

  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }
  public override void OnEnter() {
    HelpPlayerPrefs.Instance.ForSavePlayerPrefs(GameComingBase.Current.Type);
    transform.localPosition = new Vector3(0, 1200f, 0);
    _canvasGroup.alpha = 1;
    // Time is frozen only in the completion callback, because the slide runs on scaled time and
    // would not move with timeScale at 0.
    transform.DOLocalMoveY(0f, 1f).OnComplete(() => {     
      _canvasGroup.blocksRaycasts = true;
      Time.timeScale = 0;
    });
    ForSaveSqlite();

    if (!MediaTool.Instance.IsSDKMask) {
      SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert, AwardType.None, "true"
    , PanelType.None, 0, 0);
    }
  }

  public override void OnPause() {
    _canvasGroup.blocksRaycasts = false;
  }

  public override void OnResume() {
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnExit() {
    // ForPushPanel sets timeScale to 1 before PopPanel so that this scaled-time slide-out can run.
    transform.DOLocalMoveY(1200f, 1f).OnComplete(() => {
      Time.timeScale = 1;
      _canvasGroup.alpha = 0;
      _canvasGroup.blocksRaycasts = false;
    });
  }

  /// <summary>
  /// 回到主界面，关掉游戏界面
  /// </summary>
  /// <param name="panelType"></param>
  public void ForPushPanel(string panelType) {
    Time.timeScale = 1;
    Debug.LogError("进入主界面调用");
    UIManager.Instance.PopPanel();
    UIManager.Instance.PushPanel("HomePanel");
  }

  /// <summary>
  /// Manager在Hierarchy窗口中, 禁用/启用 游戏物体
  ///SetActive
  /// 重新加载场景
  /// </summary>
  public void ForReStartGame() {
    Time.timeScale = 1;
    Debug.Log("游戏重置");
    LevelGameComing.Instance.GameLosed();
    MediatorTools.Instance.loadGameIndex = 0;
    MediatorTools.Instance.sceneName = "Game";
    GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
    panel.GetComponent<LoadingPanel>().ForLoadingImage("Game");
  }

  /// <summary>
  /// 回到主界面
  /// </summary>
  public void ForMainAndCloseBut() {
      Time.timeScale = 1;
      Debug.LogError("我执行回到主界面的 loadingPanel了");
      LevelGameComing.Instance.GameLosed();
      MediatorTools.Instance.loadMainIndex = 0;
      MediatorTools.Instance.sceneName = "Main";
      GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
      panel.GetComponent<LoadingPanel>().ForLoadingImage("Main");
  }

  /// <summary>
  /// 保存玩家的金币数量,使用刚刚通关的数量
  /// 开始保存玩家数据的金币了
  /// </summary>

  private void ForSaveSqlite() {
    if (MediatorTools.Instance.gameModeType == GameModeEnum.EndLessGame) {
      // Endless mode only: the reward is two gold per kill, so 7 kills passes "14" as the second
      // argument.
      AwardPlayerTools.Instance.ForAwardPlayerSqlite("0", (Player.Instance.killNum * 2).ToString(), "0");
    }

    //游戏模式保存成功，保存每日任务经验值
    HelpCheckDailyData.Instance.ForHelpReadSaveDailyTaskData();
  }

}
