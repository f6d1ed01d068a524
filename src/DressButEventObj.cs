/*
 * Relays button presses: DressEventAction passes the weapon type and ID to each DressButEvent
 * subscriber, and does nothing when there are none.
 */
using UnityEngine;

/// <summary>
/// 中转脱穿按钮，一经调用就会生成对应武器
/// </summary>
public class DressButEventObj : UnityInstanceBase<DressButEventObj>
{
    protected override void Awake()
    {
        base.Awake();
    }

    public delegate void DressButDele(WeaponEnum type, string pressID);

    public event DressButDele DressButEvent;

    public void DressEventAction(WeaponEnum type, string pressID)
    {
        if(DressButEvent != null)
        {
            DressButEvent(type, pressID);
        }
    }
}
