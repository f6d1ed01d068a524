/*
 * Sends SDK requests from Unity to the Android side. SDKAction stores the panel and award types on
 * the instance and picks a function ID for the action. SDKRequest then wraps that ID and the code
 * string in a JsonModel, serializes it with JsonUtility and passes the JSON to UnityCallBack on
 * the current activity's class.
 */
using UnityEngine;
using DG.Tweening;
using DebugTool;

/// <summary>
/// 每个场景执行连接对应的执行事件
/// </summary>
public class DoAction
{
    /// <summary>
    /// Overwritten on every SDKAction call, so an omitted argument resets it to None.
    /// </summary>
    public AwardType awardType;
    public PanelType panelType;
    public DoAction()
    {
    }

    /// <summary>
    ///  激励SDK专用方法
    /// </summary>
    /// <param name="sDKActionType"></param>
    /// <param name="price"></param>
    /// <param name="awardType"></param>
    /// <param name="code"></param>
    public void SDKAction(SDKActionType sDKActionType, AwardType awardType = AwardType.None, string code = "true", PanelType panelType = PanelType.None, int id = 0, int price = 0)
    {
        this.panelType = panelType;
        this.awardType = awardType;
        // The IDs sent match FucIDType: Init sends 6, MaskSDK 10, Advert 1 and Banner 3. Video and
        // Pay send nothing.
        switch (sDKActionType)
        {
            case SDKActionType.Init:
                SDKRequest(6, code);//加载成功请求
                break;

            case SDKActionType.MaskSDK:
                SDKRequest(10, code);//提审通知
                break;

            case SDKActionType.Advert:
                SDKRequest(1, code);//调用激励广告
                break;

            case SDKActionType.Banner:
                SDKRequest(3, code);//调用banner广告
                break;

            case SDKActionType.Video:

                break;
            case SDKActionType.Pay:
                break;
            default:
                Debuger.LogError("这里不可以走~");
                break;
        }
    }

    private void SDKRequest(int fucId, string code = "true")
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        JsonModel jsonModel = new JsonModel();
        jsonModel.TypeID = 1;
        jsonModel.Data = new JsonData();

        jsonModel.Data.FucID = fucId;
        jsonModel.Data.Code = code;

        // Example: an Advert call with the default code sends TypeID 1, and Data carries FucID 1
        // and Code "true" beside the other JsonData fields at their defaults.
        string json = JsonUtility.ToJson(jsonModel);

        // 传给安卓的数据参数
        jo.CallStatic("UnityCallBack", json);
    }

}

[System.Serializable]
public class JsonModel
{
    public int TypeID;
    public JsonData Data;
}

[System.Serializable]
public class JsonData
{
    public int FucID;
    public string GoodsID;
    public string OrderID;
    public int Amount;
    public string Name;
    public string Dec;
    public string Attach;
    public string Code;
}
