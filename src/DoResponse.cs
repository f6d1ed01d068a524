/*
 * Handles SDK callbacks by their FucID. Finished ad views are counted against per-award limits and
 * announced, and the IsMaskSDK reply sets the shared mask flag that SignPanel and WinPanel check
 * before requesting adverts.
 */
using UnityEngine;

/// <summary>
/// 处理完成回调
/// </summary>
public class DoResponse
{
	/// <summary>
	/// 每日体力获取上限
	/// </summary>
	int snhIndex = 15;

	/// <summary>
	/// 每日金币获取限制
	/// </summary>
	int goldIndex = 10;

	/// <summary>
	/// 体力场景中每个广告收益的数量
	/// </summary>
	int snhCount = 4;
	
	/// <summary>
	/// 金币场景中每个广告能收益的数量
	/// </summary>
	int goldCount = 50;
	
	public void SDKResponse (JsonModel jsonModel)
	{
		FucIDType type = (FucIDType)jsonModel.Data.FucID;
		
		// Code is parsed before the switch, so bool.Parse throws for any callback whose Code is
		// not true or false text, even for types that never use it.
		bool Code = bool.Parse (jsonModel.Data.Code);
		
		switch (type) {
		case FucIDType.None:
			break;
		case FucIDType.IsCanWatch:
			break;
		case FucIDType.IsWatchOver:
			switch (SDKTool.Instance.doAction.awardType) {
			case AwardType.Gold:
				// The counters only count down here. Once one reaches 0, a further reward of that
				// kind shows the limit message and returns; award types other than Gold and SNH do
				// nothing.
				if (goldIndex <= 0) {
					MessageTool.ShowMessage ("当日金币收益已经达到上限", ColorType.Red,1,1);
					return;
				}
				MessageTool.ShowMessage ("获得金币:" + goldCount, ColorType.Yellow, 2f, 1);
				goldIndex--;
				break;
			case AwardType.SNH:
				if (snhIndex <= 0) {
					MessageTool.ShowMessage ("当日体力收益已经达到上限", ColorType.Red,1,1);
					return;
				}
				MessageTool.ShowMessage ("获得体力:" + snhCount, ColorType.Green, 2f, 1);
				snhIndex--;
				break;
			}
				
			break;
		case FucIDType.IsOpenBanner:
			break;
		case FucIDType.IsCanPay:
			break;
		case FucIDType.IsPayOver:
			break;
		case FucIDType.LoadingOver:
			break;
		case FucIDType.IsGiveOver:
			break;
		case FucIDType.IsMaskSDK:
			MediaTool.Instance.IsSDKMask = Code;
			break;
        default:
            DebugTool.Debuger.LogError("这里不可以走~");
		   break;
		}
	}	
}
