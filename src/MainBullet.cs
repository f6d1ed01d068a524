/*
 * Main weapon bullet with BulletBase behaviour unchanged; Instance points at whichever MainBullet
 * ran Awake most recently.
 */
using UnityEngine;

/// <summary>
/// 主武器子弹
/// </summary>
public class MainBullet : BulletBase
{
    protected GameObject bulletPic;

    private static MainBullet instance;
    public static MainBullet Instance
    {
        get
        {
            return instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        instance = this;

    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
