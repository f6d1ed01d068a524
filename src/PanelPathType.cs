using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 作用，将每个面板的关键字（字符串）对应一条路径
/// </summary>
[Serializable]
public class PanelPathType:ISerializationCallbackReceiver
{
    /// <summary>
    /// 面板的类型
    /// </summary>
    public string panelTypeString;

    /// <summary>
    /// Not serialized; rebuilt from panelTypeString after each load.
    /// </summary>
    [NonSerialized]
    public PanelType panelType;

    /// <summary>
    /// 面板的路径
    /// </summary>
    public string panelPath;

    /// <summary>
    /// 防止在编辑器那边无法显示数据
    /// </summary>
    public void OnBeforeSerialize()
    {

    }

    /// <summary>
    /// 加载数据后立即执行到的方法，将面板类型转换为PanelType类型
    /// 比如页面载入成功后立即执行到这里
    /// 将面板字符串与面板类型对应
    /// </summary>
    public void OnAfterDeserialize()
    {
        // Enum.Parse throws if panelTypeString is not an exact PanelType name, so the serialized
        // text must match the enum.
        panelType = (PanelType)Enum.Parse(typeof(PanelType), panelTypeString);
    }
}

[Serializable]
public class PanelPathTypeList
{
    public List<PanelPathType> panelPathTypeList;
}
