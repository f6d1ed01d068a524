/*
 * Shows a timed progress bar while the Game scene loads asynchronously, and holds activation until
 * the load reaches 0.9 and 2.2 seconds have passed. Awake parents the spawned prefab under Canvas,
 * ForLoadingImage records the target in MediatorTools.sceneName and starts the load, and Update
 * fills the bar and calls DressWeaponTools once partway through.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 加载面板
/// </summary>
public class LoadingPanel : UnityInstanceBase<LoadingPanel> {

  public delegate void delegateEvent();
  private Image loadingImageRun;
  /// <summary>
  /// 异步加载
  /// </summary>
  private AsyncOperation async;
  private Transform canvasTransform;
  /// <summary>
  /// Stays false until HelpLoading has created async, so Update never reads an operation that does
  /// not exist yet.
  /// </summary>
  private bool isCanLoading;
  /// <summary>
  /// Guards the one-time DressWeaponTools call; it is 1 after that call.
  /// </summary>
  private int helpSaveDressWeaponIndex;

  #region 异步委托添加方法
  public void ForWhichScene(GameObject go) {
    whichScene = go;
  }
  #endregion

  private GameObject whichScene;
  /// <summary>
  /// 计时器   
  /// </summary>
  private float hloadingTime;
  /// <summary>
  /// 加载时间设置
  /// </summary>
  private float loadingTime = 2.2f;
  private void Start() {
    loadingImageRun.fillAmount = 0;
  }

  protected override void Awake() {
    base.Awake();
    ForInitialize();
  }

  private void Update() {
    if (isCanLoading == false) {
      return;
    }
    hloadingTime = hloadingTime + Time.deltaTime;
    // The fill is elapsed time over 2.2 s: after 1.1 s it is 0.5.
    loadingImageRun.fillAmount = hloadingTime / loadingTime;


    //通过进度条判断保存那个加载面板存在   

    if (async.progress >= 0.26f && helpSaveDressWeaponIndex == 0) {
      DressWeaponTools.Instance.ForLoadingToGameScene();
      helpSaveDressWeaponIndex++;
    }

    // While activation is held back, progress stops at 0.9; the scene activates only once that
    // point and the full 2.2 s have both been reached.
    if (async.progress == 0.9f && hloadingTime >= loadingTime) {
      loadingImageRun.fillAmount = 1;
      async.allowSceneActivation = true;
    }


  }

  /// <summary>
  /// 主界面传过来的参数（场景名）
  /// 异步加载
  /// </summary>
  public void ForLoadingImage(string sceneName) {
    //加载不同的场景
    if (sceneName == "Main") {
      MediatorTools.Instance.sceneName = "Main";
    } else if (sceneName == "Game") {
      MediatorTools.Instance.sceneName = "Game";
    } else {
      Debug.LogError("这里不可以走");
    }
    // The load path is always Scenes/Game; the argument only decides the value written to
    // MediatorTools.sceneName.
    StartCoroutine(HelpLoading("Scenes/Game"));
  }



  IEnumerator HelpLoading(string loadSceneName) {//异步加载（协程）Coroutine
    async = SceneManager.LoadSceneAsync(loadSceneName);
    isCanLoading = true;
    // This is set in the same frame as LoadSceneAsync, before the first yield, so the scene cannot
    // switch before Update allows it.
    async.allowSceneActivation = false;
    yield return null;
  }

  /// <summary>
  /// 初始化
  /// </summary>
  private void ForInitialize() {
    loadingImageRun = transform.Find("LoadingImageBack/LoadingImageRun").GetComponent<Image>();
    loadingImageRun.fillAmount = 0;

    //挂载到canvas底下
    canvasTransform = GameObject.Find("Canvas").transform;
    transform.SetParent(canvasTransform, false);
  }

  public void ComingEvent() {
    print("我的事件开始了我加载了...");
  }
}
