using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 位置类卡牌接口基础父类
/// </summary>
interface PosImageBase
{
    /// <summary>
    /// With no access modifier, this interface is visible only inside its assembly.
    /// </summary>
    void SeeChangeWeaponFront();
    void OkRedColor(bool isOk);//true为OK
    void SeeChangeWeaponBack();//查看当前面板效果
}
