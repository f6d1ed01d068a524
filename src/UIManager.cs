/*
 * Runs a stack of UI panels. PushPanel resolves a type name to a resource path from a JSON table
 * loaded on first use, instantiates the panel under Canvas once and caches it, pauses the panel
 * below and enters the new one. PopPanel exits the top panel and resumes the one now exposed, so
 * at most one panel is active at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板管理(面板栈)
/// 面板类型对应的路径从 Resources/UIPanelType.json 读取
/// 每个面板只实例化一次，放在 Canvas 下面（名字为 "面板名(Clone)"）
/// 物体属于当前场景，切换场景后重新生成
/// </summary>
public class UIManager : UnityInstanceBase<UIManager>
{
    /// <summary>
    /// 面板类型 对应 面板路径
    /// </summary>
    private Dictionary<PanelType, string> panelPathDict;

    /// <summary>
    /// 已经实例化过的面板
    /// </summary>
    private Dictionary<PanelType, BasePanel> panelDict = new Dictionary<PanelType, BasePanel>();

    /// <summary>
    /// 面板栈
    /// </summary>
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();

    /// <summary>
    /// 压入面板：栈顶面板暂停，新面板进入
    /// </summary>
    /// <param name="panelTypeString"></param>
    public void PushPanel(string panelTypeString)
    {
        if (panelPathDict == null)
        {
            // The path table is parsed only on the first push.
            ForParsePanelPathJson();
        }
        PanelType panelType;
        // Enum.TryParse also accepts numbers, so "3" parses even when no panel has that value; the
        // ContainsKey check rejects it unless the JSON lists it.
        if (!Enum.TryParse(panelTypeString, out panelType) || !panelPathDict.ContainsKey(panelType))
        {
            Debug.LogError("没有这个面板:" + panelTypeString);
            return;
        }
        if (panelStack.Count > 0)
        {
            // The old top is paused before the new panel enters, so the two never both run OnEnter
            // and OnResume.
            panelStack.Peek().OnPause();
        }
        BasePanel panel = GetPanel(panelType);
        panel.OnEnter();
        panelStack.Push(panel);
    }

    /// <summary>
    /// 弹出面板：栈顶面板退出，下面的面板恢复
    /// </summary>
    public void PopPanel()
    {
        if (panelStack.Count <= 0)
        {
            return;
        }
        panelStack.Pop().OnExit();
        if (panelStack.Count <= 0)
        {
            return;
        }
        panelStack.Peek().OnResume();
    }

    /// <summary>
    /// 取得面板，没有就实例化一个放在 Canvas 下
    /// </summary>
    private BasePanel GetPanel(PanelType panelType)
    {
        BasePanel panel;
        // A type is instantiated only the first time; later pushes reuse the same BasePanel.
        if (!panelDict.TryGetValue(panelType, out panel))
        {
            GameObject prefab = Resources.Load<GameObject>(panelPathDict[panelType]);
            // The prefab is parented straight under the object named Canvas.
            GameObject panelObj = Instantiate(prefab, GameObject.Find("Canvas").transform);
            panel = panelObj.GetComponent<BasePanel>();
            panelDict.Add(panelType, panel);
        }
        return panel;
    }

    /// <summary>
    /// 解析面板路径的json
    /// </summary>
    private void ForParsePanelPathJson()
    {
        panelPathDict = new Dictionary<PanelType, string>();
        TextAsset textAsset = Resources.Load<TextAsset>("UIPanelType");
        PanelPathTypeList list = JsonUtility.FromJson<PanelPathTypeList>(textAsset.text);
        foreach (PanelPathType item in list.panelPathTypeList)
        {
            panelPathDict.Add(item.panelType, item.panelPath);
        }
    }
}
