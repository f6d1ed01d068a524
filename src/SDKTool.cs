using UnityEngine;

/// <summary>
/// 第三方SDK的桥接物体
/// 请求由 doAction 发给安卓端，安卓端的回复(JsonModel 的 json)
/// 用 SendMessage 发到这个物体的 SDKResponse 方法上，交给 DoResponse 处理
/// </summary>
public class SDKTool : UnityInstanceBase<SDKTool>
{
    public DoAction doAction = new DoAction();

    private DoResponse doResponse = new DoResponse();

    protected override void Awake()
    {
        base.Awake();
        // 安卓端按名字回复，切换场景也要留着
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 接收安卓端的回复
    /// </summary>
    /// <param name="json"></param>
    public void SDKResponse(string json)
    {
        doResponse.SDKResponse(JsonUtility.FromJson<JsonModel>(json));
    }
}
