/*
 * Startup loading screen that begins loading Scenes/Game as soon as it starts and sends the SDK
 * init request. FixedUpdate fills the bar over about three seconds and shows the percentage. It
 * activates the scene once the bar is nearly full and the load has reached 0.9, and it removes
 * LoadCanvas once MediatorTools reports that loading is over.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 加载面板
/// 预计通过进度条的（前面0.9看作一部分）后面1.0看做一部分）
/// 是在阻塞播放完后才显示player界面  动态代码
/// </summary>
public class RealLoadingPanel : UnityInstanceBase<RealLoadingPanel> {
  /// <summary>
  /// 开场画面
  /// </summary>
  private GameObject startCanvas;
  private Image loadingImageRun;
  private GameObject startBut;
  /// <summary>
  /// 异步加载
  /// </summary>
  private AsyncOperation async;
  private Transform canvasTransform;
  private Text loadingText;
  private bool isCanLoading;
  /// <summary>
  /// 根据游戏内部设置资源的大小，调整这2个参数
  /// </summary>
  private float timer = 3f;
  private float helpTimer;
  private int loadIndex;
  private void Start() {

    ForInitialize();

    SDKTool.Instance.doAction.SDKAction(SDKActionType.Init, AwardType.None, "true"
    , PanelType.None, 0, 0);
  }


  protected override void Awake() {
    base.Awake();
    startCanvas = GameObject.Find("LoadCanvas");
  }

  /// <summary>
  /// 初始化
  /// </summary>
  private void ForInitialize() {
    loadingImageRun = transform.Find("LoadingImageBack/LoadingImageRun").GetComponent<Image>();
    loadingText = transform.Find("LoadingImageBack/LoadingImageRun/LoadingText").GetComponent<Text>();

    startBut = transform.Find("ShowUI/StartBut").gameObject;
    startBut.SetActive(false);
    loadingImageRun.fillAmount = 0;
    ForLoadingScene("Game");
  }

  private void FixedUpdate() {
    if (isCanLoading == false) {
      return;
    }

    if (MediatorTools.Instance.isLoadOver && loadingImageRun.fillAmount >= 1) {
      Destroy(startCanvas);
    }
    // Image.fillAmount is clamped at 1, so the text stops at 100%; a fill of 0.5 shows 50%.
    loadingImageRun.fillAmount += Time.fixedDeltaTime / timer;
    loadingText.text = (int)(loadingImageRun.fillAmount * 100f) + "%";
    // loadIndex makes activation happen only once; progress waits at 0.9 while activation is held.
    if (loadingImageRun.fillAmount >= 0.99f && async.progress >= 0.9f && loadIndex == 0) {
      async.allowSceneActivation = true;
      loadIndex++;
    }
  }

  public void ForStartBut() {
    startBut.SetActive(false);
    // Lets the scene activate at once, without the bar check in FixedUpdate.
    async.allowSceneActivation = true;
  }

  /// <summary>
  /// 主界面传过来的参数（场景名）
  /// 异步加载
  /// </summary>
  public void ForLoadingScene(string sceneName) {
    StartCoroutine(HelpLoading("Scenes/" + sceneName));
  }



  IEnumerator HelpLoading(string loadSceneName) {//异步加载（协程）Coroutine
    async = SceneManager.LoadSceneAsync(loadSceneName);
    isCanLoading = true;
    async.allowSceneActivation = false;
    yield return null;
  }

}
