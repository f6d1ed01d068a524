/*
 * Drives the home screen: it picks a title from the number of passed levels in SQLite, shows the
 * player's gold, and offers buttons that start endless or daily play, push other panels and toggle
 * sound and music. Two things control visibility: the stack callbacks set the CanvasGroup, while
 * FixedUpdate keeps it hidden until Load.Instance is gone. The sound and music flags live in
 * MediatorTools, and local copies mirror them for the two toggle buttons. Starting a game sets
 * mode and scene values, spawns a loading panel and raises MediaTool.MainIndex, which Awake uses
 * to gate adverts.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HomePanel : BasePanel {
  #region newPlayerPanel角色新界面
  /// <summary>
  /// 玩家界面元素
  /// </summary>
  private const string titleName1 = "果园飘香";
  private const string titleName2 = "绿皮红壤";
  private const string titleName3 = "红果满枝";
  private const string titleName4 = "硕果满园";
  private const string titleName5 = "瓜熟蒂落";

  /// <summary>
  /// Becomes 1 once FixedUpdate first sees no Load instance; after that FixedUpdate leaves
  /// visibility to the stack callbacks.
  /// </summary>
  private int helpLoadIndex;
  public Text TitleTxt;


  #endregion
  /// <summary>
  /// Set in Awake, so it refers to the most recently awakened HomePanel.
  /// </summary>
  private static HomePanel instance;
  public static HomePanel Instance {
    get { return instance; }
  }
  /// <summary>
  /// Show/hide state shared by both setting buttons; it starts false and ForSettingBut flips it.
  /// </summary>
  private bool setBool;
  #region 设置界面里面两个按钮
  /// <summary>
  /// Copies of the MediatorTools flags taken in ForSettingButInitialize; each toggle writes the
  /// opposite value back and then flips its copy.
  /// </summary>
  private bool setSoundBool;
  private bool setBgmBool;
  #endregion
  private CanvasGroup _canvasGroup;
  void Awake() {
    instance = this;
    _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    ForSettingButInitialize();

    // The banner request is sent on every Awake; the full advert is sent only when the mask is off
    // and MainIndex, raised by each game start, is above 2.
    SDKTool.Instance.doAction.SDKAction(SDKActionType.Banner, AwardType.None, "true"
         , PanelType.None, 0, 0);
    if (!MediaTool.Instance.IsSDKMask && MediaTool.Instance.MainIndex > 2) {
      SDKTool.Instance.doAction.SDKAction(SDKActionType.Advert, AwardType.None, "true"
         , PanelType.None, 0, 0);
    }

    

  }


  public override void OnEnter() {
    HelpReadShowPlayerMessage();
    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
    // Check runs 0.5 s after entering, so LevelPanel is pushed on top of a home panel that is
    // already shown.
    StartCoroutine(HCheck());
    ForUpdatePlayerPanel();
  }

  IEnumerator HCheck() {
    yield return new WaitForSeconds(0.5f);
    Check();
  }

  void Check() {
    // Runs only after returning to Main with isShowStage set; clearing the flag opens the level
    // list once per request.
    if (MediatorTools.Instance.sceneName == "Main" && MediatorTools.Instance.isShowStage) {
      UIManager.Instance.PushPanel("LevelPanel");
      MediatorTools.Instance.isShowStage = false;
    }
  }


  public override void OnPause() {
    _canvasGroup.alpha = 0;
    _canvasGroup.blocksRaycasts = false;
  }

  void Start() {
    ///标题字幕，自己获取sqlite是否通关了通关了多少
    string sql = $"select ID from LevelGameCfg where IsPass = '1'";

    // Each returned row is one passed level ID, so the list's Count is the number of passed
    // levels.
    List<string> passedLevelIds = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, sql);
    //显示自己通关的关卡数量
    int passedCount = passedLevelIds.Count;
    string textName = string.Empty;
    // Bands of eight: 0–8 passed gives titleName1, 9–16 titleName2, 17–24 titleName3, 25–32
    // titleName4, and 33 or more titleName5; for example, 10 passed shows titleName2.
    if (passedCount >= 0 && passedCount <= 8) {
      textName = titleName1;
    } else if (passedCount > 8 && passedCount <= 16) {
      textName = titleName2;
    } else if (passedCount > 16 && passedCount <= 24) {
      textName = titleName3;
    } else if (passedCount > 24 && passedCount <= 32) {
      textName = titleName4;
    } else {
      textName = titleName5;
    }
    TitleTxt.text = textName;


  }

  public override void OnResume() {
    _canvasGroup.alpha = 1;
    _canvasGroup.blocksRaycasts = true;
    // The gold text is read again from MediatorTools on every resume as well as on enter.
    ForUpdatePlayerPanel();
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
    UIManager.Instance.PushPanel(panelType);
  }

  /// <summary>
  /// 获取角色的一些数值
  /// </summary>
  private void HelpReadShowPlayerMessage() {
    Ctrl.Instance.ForPlayerPanel(transform, "1001");
  }


  /// <summary>
  /// 每一帧检查，有LoadingImaegPanel销毁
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

  /// <summary>
  /// 开始无尽游戏
  /// </summary>
  public void ForGoEndLessGame() {
    //开始游戏模式
    Ctrl.Instance.ForEndLessGame("1001");
    ForGoGameScene();
  }
  /// <summary>
  /// 每日任务的游戏界面
  /// </summary>
  public void ForGoDailyTaskGame() {
    // Daily tasks load the endless game's config and play it in endless mode, set inside ForGoGameScene.
    Ctrl.Instance.ForEndLessGame("1001");
    ForGoGameScene();
  }

  /// <summary>
  /// 设置界面那2个按钮，初始化
  /// </summary>
  private void ForSettingButInitialize() {
    Transform setButOpen = transform.Find("SettingPanelBut/SettingPanelBut01");
    Transform setButClose = transform.Find("SettingPanelBut/SettingPanelBut02");
    // Sprites 26 and 24 mark sound and music on, and 27 and 25 mark them off; the two toggle
    // methods use the same pairs.
    if (MediatorTools.Instance.soundBool) {
      setButOpen.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b26_sound");
    } else {
      setButOpen.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b27_sound");
    }
    if (MediatorTools.Instance.bgmBool) {
      setButClose.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b24_music");
    } else {
      setButClose.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b25_music");
    }

    setSoundBool = MediatorTools.Instance.soundBool;
    setBgmBool = MediatorTools.Instance.bgmBool;
  }

  /// <summary>
  /// 控制设置界面的新的Panel的弹出
  /// </summary>
  public void ForSettingBut() {
    Debug.LogError("我点击设置按钮了");
    Transform setPanel01 = transform.Find("SettingPanelBut/SettingPanelBut01");
    Transform setPanel02 = transform.Find("SettingPanelBut/SettingPanelBut02");
    // Both setting buttons share setBool: the first click shows them and the next click hides
    // them.
    setBool = !setBool;
    setPanel01.gameObject.SetActive(setBool);
    setPanel02.gameObject.SetActive(setBool);

  }

  /// <summary>
  /// 设置面板开启关闭
  /// </summary>
  public void ForSettingBut01() {
    Transform setPanel01 = transform.Find("SettingPanelBut/SettingPanelBut01");
    // Branches on the local copy: if it is on, the icon, global flag and effect volume switch to
    // off, otherwise to on; the copy is then flipped to match.
    if (setSoundBool) {
      setPanel01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b27_sound");
      MediatorTools.Instance.soundBool = false;
      AudioManager.Instance.audioSourceEffect.volume = 0f;
    } else {
      setPanel01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b26_sound");
      MediatorTools.Instance.soundBool = true;
      AudioManager.Instance.audioSourceEffect.volume = 1f;
    }

    setSoundBool = !setSoundBool;
  }

  /// <summary>
  /// 设置背景开启关闭
  /// </summary>
  public void ForSettingBut02() {
    Transform setPanel02 = transform.Find("SettingPanelBut/SettingPanelBut02");
    // Same pattern as ForSettingBut01, but for bgmBool and the background AudioSource.
    if (setBgmBool) {
      setPanel02.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b25_music");
      MediatorTools.Instance.bgmBool = false;
      AudioManager.Instance.bgAudioSource.volume = 0f;
    } else {
      setPanel02.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Buttons/b24_music");
      MediatorTools.Instance.bgmBool = true;
      AudioManager.Instance.bgAudioSource.volume = 1f;
    }
    setBgmBool = !setBgmBool;
  }

  private void ForGoGameScene() {
    MediatorTools.Instance.gameModeType = GameModeEnum.EndLessGame;
    MediatorTools.Instance.loadGameIndex = 0;
    MediatorTools.Instance.sceneName = "Game";
    GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel/LoadingPanel"));
    panel.GetComponent<LoadingPanel>().ForLoadingImage("Game");

    // Raising MainIndex here feeds the MainIndex > 2 advert check in Awake.
    MediaTool.Instance.MainIndex++;
  }

  /// <summary>
  /// 更新主界面的角色金币数值
  /// </summary>
  public void ForUpdatePlayerPanel() {
    // The text is looked up by path on every call; playerGoldNum is already a string, so nothing
    // is formatted here.
    Text goldNumText = transform.Find("PlayerPanelBut/BackImage/GoldNumText").GetComponent<Text>();
    goldNumText.text = MediatorTools.Instance.playerGoldNum;
    Debug.LogError("更新主角显示");
  }

}
