/*
 * Bag panel that fills its card list from Ctrl on the first entry only and pops in with a short
 * scale bounce; the UI stack callbacks toggle its CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 玩家背包界面
/// </summary>
public class PlayerBagPanel : BasePanel {

  private CanvasGroup _canvasGroup;
  /// <summary>
  /// Stays 0 until the first OnEnter fills showCardPanel, which stops cards being added again on
  /// later entries.
  /// </summary>
  private int cloneIndex;

  /// <summary>
  /// 父物体
  /// </summary>
  private Transform showCardPanel;

  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    showCardPanel = transform.Find("BackPanel/ShowCardView/Contents");
  }
  public override void OnEnter() {
    ///获取背包里面数据 和商店不同
    if (cloneIndex == 0) {
      Ctrl.Instance.ForBagStoreWeapon(showCardPanel, "PlayerBagPanel");
      cloneIndex++;
    }

    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
    // Scales up to 1.1 over 0.08 s, then back to 1 over another 0.08 s.
    transform.DOScale(Vector3.one * 1.1f, 0.08f).OnComplete(() => {
      transform.DOScale(Vector3.one, 0.08f);
    });

  }

  public override void OnPause() {
    _canvasGroup.blocksRaycasts = false;
  }

  public override void OnResume() {
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnExit() {
    _canvasGroup.blocksRaycasts = false;
    _canvasGroup.alpha = 0;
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
