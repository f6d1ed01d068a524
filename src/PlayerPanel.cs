/*
 * Player panel whose only behaviour is showing and hiding through its CanvasGroup as the UI stack
 * calls it, plus a close button that pops it.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 玩家界面
/// </summary>
public class PlayerPanel : BasePanel {

  private CanvasGroup _canvasGroup;

  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }
  public override void OnEnter() {
    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnPause() {
    // A paused panel stays visible but stops taking clicks; only exit hides it.
    _canvasGroup.blocksRaycasts = false;
  }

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

  public void ForCloseBut() {
    UIManager.Instance.PopPanel();
  }


}
