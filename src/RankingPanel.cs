/*
 * Ranking panel that pops in with a scale bounce and closes by popping the UI stack.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 排行榜界面
/// </summary>
public class RankingPanel : BasePanel {
  private CanvasGroup _canvasGroup;

  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }
  public override void OnEnter() {
    _canvasGroup.alpha = 1;
    // Clicks turn on only when the first scale step ends, about 0.08 s after entering, so taps
    // during the bounce are ignored.
    transform.DOScale(Vector3.one * 1.1f, 0.08f).OnComplete(() => {
      transform.DOScale(Vector3.one, 0.08f);
      _canvasGroup.blocksRaycasts = true;
    });
  }

  public override void OnPause() {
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
