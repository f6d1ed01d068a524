using DG.Tweening;
using UnityEngine;

/// <summary>
/// 关卡选择界面
/// </summary>
public class LevelPanel : BasePanel {
  private CanvasGroup _canvasGroup;
  //避免第二次加载UI界面
  private int cloneIndex;


  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }

  void Start() {

    // OnEnter runs first on a push and already asked for this entry's advert; cloneIndex is 0 only
    // when no OnEnter has run.
    if (cloneIndex == 0 && !MediaTool.Instance.IsSDKMask && MediaTool.Instance.LevelIndex > 2) {
      SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert, AwardType.None, "true"
      , PanelType.None, 0, 0);
    }

  }

  public override void OnEnter() {

    if (cloneIndex == 0) {
      View.Instance.ForShowLevelCell(transform.Find("LevelImageBack/LeftBack/ViewPort/Content"));
      cloneIndex++;
    }

    LeftAndRightTouch.Instance.isCanMove = true;

    // The panel starts 1000 units above and slides down in 0.2 s; clicks turn on only when the
    // slide finishes.
    transform.localPosition = new Vector3(0, 1000f, 0);
    _canvasGroup.alpha = 1;
    transform.DOLocalMoveY(0f, 0.2f).OnComplete(() => {
      _canvasGroup.alpha = 1;
      _canvasGroup.blocksRaycasts = true;
    });

    // The advert needs the mask off and a counter above 2; the counter starts at 1 and rises after
    // the check, so the third entry is the first with an advert.
    if (!MediaTool.Instance.IsSDKMask && MediaTool.Instance.LevelIndex > 2) {
      SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert, AwardType.None, "true"
      , PanelType.None, 0, 0);
    }
    MediaTool.Instance.LevelIndex += 1;
  }

  public override void OnPause() {
    LeftAndRightTouch.Instance.isCanMove = false;
    _canvasGroup.blocksRaycasts = false;
  }

  public override void OnResume() {
    LeftAndRightTouch.Instance.isCanMove = true;
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnExit() {
    LeftAndRightTouch.Instance.isCanMove = false;
    _canvasGroup.blocksRaycasts = false;
    // Clicks are cut off right away, while alpha drops only after the 0.2 s slide up ends.
    transform.DOLocalMoveY(1000f, 0.2f).OnComplete(() => {
      _canvasGroup.alpha = 0;
    });
  }

  /// <summary>
  /// 跳转到面板
  /// </summary>
  /// <param name="panelType"></param>
  public void ForPushPanel(string panelType) {
  }

  /// <summary>
  /// 跳转到游戏场景
  /// </summary>
  public void ForGoGameSceneBut(string sceneName) {
    // The level mode is set before the scene loads so the game scene reads the right mode.
    MediatorTools.Instance.gameModeType = GameModeEnum.LevelGame;
    MediatorTools.Instance.loadGameIndex = 0;
    MediatorTools.Instance.sceneName = "Game";
    GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
    panel.GetComponent<LoadingPanel>().ForLoadingImage("Game");

    MediaTool.Instance.MainIndex++;
  }

  public void ForCloseBut() {
    UIManager.Instance.PopPanel();
  }


}
