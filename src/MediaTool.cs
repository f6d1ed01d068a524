using UnityEngine;
public class MediaTool : ClassInstanceBase<MediaTool>
{
	////滑动关卡面板使用
	public int PlayIndex;

	//记录视频链接
	public string SDKUrl;

	//记录倒计时的id
	public int ID;

	//记录玩家选择的关卡
	public int LevelIndex = 1;

	//登陆记录玩家
	public int MainIndex = 1;

	/// <summary>
	/// Starts true, so no adverts are requested until an IsMaskSDK callback sets it false.
	/// </summary>
	public bool IsSDKMask = true;

	//存储场景使用
	public int buildIndex = -1;

	////储存背景声音
	public bool bgmBool = true;
}
