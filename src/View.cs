/*
 * Thin singleton that forwards level display to Ctrl.ForBigLevelCell; ForShowWeapon does nothing.
 */
using UnityEngine;


public class View : UnityInstanceBase<View>
{
    public View()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 显示有几个等级的关卡
    /// </summary>
    public void ForShowLevelCell(Transform parent)
    {
        Ctrl.Instance.ForBigLevelCell(parent);
    }

    public void ForShowWeapon()
    {
    }
}
