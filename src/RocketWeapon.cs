/*
 * Rocket weapon. On enable it records its type, and on Awake it stores itself as the static
 * instance. Its recoil plays the CameraShake tween and pushes the gun 0.12 back in 0.2 seconds,
 * returning over 0.42. It also tilts the gun half a degree up and back over 0.1 seconds each.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RocketWeapon : WeaponBase
{
    private static RocketWeapon instance;

    public static RocketWeapon Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// _Type is set before base.OnEnable so the base already sees the rocket type.
    /// </summary>
    protected override void OnEnable()
    {
        _Type = WeaponEnum.RocketWeapon;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        ForInitialize();
    }


    void ForInitialize()
    {
        instance = this;
    }

    /// <summary>
    /// 武器开火
    /// </summary>
    public override void WeaponFrie()
    {
        base.WeaponFrie();
        //画面抖动
    }

    /// <summary>
    /// 武器开火效果
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator ForGunShake()
    {
        DOTween.Goto("CameraShake", 0, true);

        transform.DOLocalMoveZ(-0.12f, 0.2f).OnComplete(delegate()
        {
            transform.DOLocalMoveZ(0, 0.42f);
        });
        transform.DOLocalRotate(new Vector3(-0.5f, 0, 0), 0.1f).OnComplete(delegate()
        {
            transform.DOLocalRotate(Vector3.zero, 0.1f);
        });
        yield return null;
    }
}
