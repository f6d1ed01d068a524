/*
 * Pistol, filed under the BaseWeapon type. On enable it sets that type before the base runs, and
 * on Awake it stores itself as the static instance. Its fire position always passes true to the
 * base as the second flag. Its recoil pushes the gun 0.2 back and tilts it 2 degrees up over 0.12
 * seconds, then returns both. Meanwhile the pistol crosshair grows to 1.8 times its size and back
 * to 1 in 0.1 seconds each.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PistolWeapon : WeaponBase
{
    private static PistolWeapon instance;

    public static PistolWeapon Instance
    {
        get
        {
            return instance;
        }
    }

    protected override void OnEnable()
    {
        _Type = WeaponEnum.BaseWeapon;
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


    public override Vector3 ForFriePos(WeaponEnum type = WeaponEnum.NullWeapon, bool _isCanRan = false)
    {
        // Whatever the caller passes for _isCanRan, the base always receives true.
        return base.ForFriePos(type, true);
    }

    /// <summary>
    /// 武器开火效果
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator ForGunShake()
    {
        transform.DOLocalMoveZ(-0.2f, 0.12f).OnComplete(delegate()
        {
            transform.DOLocalMoveZ(0, 0.12f);
        });
        transform.DOLocalRotate(new Vector3(-2, 0, 0), 0.12f).OnComplete(delegate()
        {
            transform.DOLocalRotate(Vector3.zero, 0.12f);
        });
        BasePosImage.Instance.transform.DOScale(new Vector2(1.0f * 1.8f, 1.0f * 1.8f), 0.1f).OnComplete(delegate()
        {
            BasePosImage.Instance.transform.DOScale(new Vector2(1.0f * 1, 1.0f * 1), 0.1f);
        });
        yield return null;
    }
}
