/*
 * Main weapon. On enable it records its type, and on Awake it stores itself as the static
 * instance. Its fire position always asks the base with the second flag set to true. Its DOTween
 * recoil pushes the gun back 0.42 along local Z and tilts it 2 degrees up in 0.1 seconds, then
 * returns both. Meanwhile the main crosshair grows to double size and shrinks back to 1.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MainWeapon : WeaponBase
{
    private static MainWeapon instance;

    public static MainWeapon Instance
    {
        get
        {
            return instance;
        }
    }

    protected override void OnEnable()
    {
        _Type = WeaponEnum.MainWeapon;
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

    //主武器调试一下射线长度
    public override Vector3 ForFriePos(WeaponEnum type = WeaponEnum.NullWeapon, bool _isCanRan = false)
    {
        // The caller's _isCanRan value is dropped; only the weapon type is passed through.
        return base.ForFriePos(type, true);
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
        //后坐力
        transform.DOLocalMoveZ(-0.42f, 0.1f).OnComplete(delegate()
        {
            transform.DOLocalMoveZ(0, 0.1f);
        });
        //主角枪援往上抬
        transform.DOLocalRotate(new Vector3(-2, 0, 0), 0.1f).OnComplete(delegate()
        {
            transform.DOLocalRotate(Vector3.zero, 0.1f);
        });
        MainPosImage.Instance.transform.DOScale(new Vector2(1.0f * 2, 1.0f * 2), 0.08f).OnComplete(delegate()
        {
            MainPosImage.Instance.transform.DOScale(new Vector2(1.0f * 1, 1.0f * 1), 0.1f);
        });
        yield return null;
    }
}
