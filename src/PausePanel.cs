/*
 * Pause overlay that stops game time while it is shown. Entering sets timeScale to 0 and may
 * request an advert; the resume button restores time and pops this panel, while the exit button
 * resets time, ends the current game and loads Main through a new loading panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏暂停界面
/// </summary>
public class PausePanel : BasePanel {
  public Button exitBtn;
  public Button resumeBtn;

  private CanvasGroup _canvasGroup;


  private void Awake() {
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    exitBtn.onClick.AddListener(ExitBtnClick);
    resumeBtn.onClick.AddListener(ResumeBtnClick);
  }

  private void ExitBtnClick() {
    // Time is restored before leaving because timeScale carries across scene loads, so the loaded
    // scene would otherwise start frozen.
    Time.timeScale = 1;
    GameComingBase.Current.GameLosed();
    MediatorTools.Instance.loadMainIndex = 0;
    MediatorTools.Instance.sceneName = "Main";
    GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
    panel.GetComponent<LoadingPanel>().ForLoadingImage("Main");
  }

  private void ResumeBtnClick() {
    Time.timeScale = 1;
    UIManager.Instance.PopPanel();
  }

  public override void OnEnter() {
    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
    Time.timeScale = 0;

    if (!MediaTool.Instance.IsSDKMask) {
      SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert, AwardType.None, "true"
    , PanelType.None, 0, 0);
    }
  }

  public override void OnPause() {
    _canvasGroup.blocksRaycasts = false;
  }

  public override void OnResume() {
    Time.timeScale = 0;  //为了不受其父亲的影响（暂停界面）
    _canvasGroup.blocksRaycasts = true;
  }

  public override void OnExit() {
    _canvasGroup.alpha = 0;
    _canvasGroup.blocksRaycasts = false;
  }
}
