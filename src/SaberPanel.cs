using DG.Tweening;
using UnityEngine;

/// <summary>
/// 游戏失败界面
/// </summary>
public class SaberPanel : BasePanel {
  private CanvasGroup _canvasGroup;
  private int helpLoadIndex;
  private static SaberPanel instance;
  public static SaberPanel Instance {
    get { return instance; }
  }
  /// <summary>
  /// Set in Awake, so it points at the most recently awakened SaberPanel.
  /// </summary>
  void Awake() {
    instance = this;
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }
  /// <summary>
  /// Entering makes the panel visible and clickable; while loading, FixedUpdate keeps both off.
  /// </summary>
  public override void OnEnter() {
    _canvasGroup.alpha = 1;   
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnPause() {
    _canvasGroup.blocksRaycasts = false;
  }

  /// <summary>
  /// Resume turns clicks back on after something above the panel is popped.
  /// </summary>
  public override void OnResume() {
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnExit() {
    _canvasGroup.alpha = 0;
    _canvasGroup.blocksRaycasts = false;
  }

  /// <summary>
  /// 跳转到面板
  /// </summary>
  /// <param name="panelType"></param>
  public void ForPushPanel(string panelType) {
  }

  /// <summary>
  /// 返回上一级面板
  /// </summary>
  public void ForCloseBut() {
    UIManager.Instance.PopPanel();
  }

  /// <summary>
  /// 每一帧检查
  /// 开启面板
  /// </summary>
  private void FixedUpdate() {
    //没销毁就不开启,找才是第一次加载
    if (Load.Instance != null && helpLoadIndex == 0) {     
      _canvasGroup.blocksRaycasts = false;
      _canvasGroup.alpha = 0f;
    } else if (Load.Instance == null && helpLoadIndex == 0) {
      _canvasGroup.blocksRaycasts = true;
      _canvasGroup.alpha = 1f;
      helpLoadIndex++;
    }

  }
}
