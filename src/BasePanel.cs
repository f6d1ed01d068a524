/*
 * Empty virtual enter, pause, resume and exit hooks that panel subclasses override to react to
 * their lifecycle.
 */
using UnityEngine;

/// <summary>
/// 基类面板
/// 每个有关联的面板 基本都继承了这个脚本
/// 并且在生成面板过程中调用了对应接口
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnEnter()
    {

    }

    public virtual void OnPause()
    {

    }

    public virtual void OnResume()
    {

    }

    public virtual void OnExit()
    {

    }
}
