/*
 * Shows or hides a game-over panel by switching its CanvasGroup as the UI stack enters, pauses,
 * resumes and exits it. Its buttons either push the pause panel or end the current game and reload
 * the game scene through a newly spawned loading panel.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 游戏失败界面
/// </summary>
public class FriePanel : BasePanel {
  private CanvasGroup _canvasGroup;

  void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
  }
  public override void OnEnter() {
    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
    #region 主角换装
    // Re-applies the hero's outfit every time the panel is entered, not only on the first entry.
    Ctrl.Instance.ForDressWeapon();
    #endregion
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

  /// <summary>
  ///回到主城
  /// </summary>
  public void ForGoMainScene() {
    UIManager.Instance.PushPanel("PausePanel");
  }

  /// <summary>
  /// Manager在Hierarchy窗口中, 禁用/启用 游戏物体
  ///SetActive
  /// 重新加载场景
  /// </summary>
  public void ForResumeScene() {
    GameComingBase.Current.GameLosed();
    MediatorTools.Instance.loadGameIndex = 0;
    MediatorTools.Instance.sceneName = "Game";
    // Awake on the new prefab runs inside Instantiate and parents it under Canvas, so
    // ForLoadingImage can be called on the very next line.
    GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
    panel.GetComponent<LoadingPanel>().ForLoadingImage("Game");

  }
}
