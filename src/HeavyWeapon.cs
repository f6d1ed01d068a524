/*
 * Heavy weapon. On enable it sets its type before the base runs, and on Awake it stores itself as
 * the static instance that the player looks up. Its recoil shakes the camera and dips the gun 0.12
 * units, then raises it back, over 0.4 seconds each way. Every 0.2 seconds it also starts the
 * red-color coroutine on enemies within 8 units of its fire position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HeavyWeapon : WeaponBase
{
    private static HeavyWeapon instance;

    public static HeavyWeapon Instance
    {
        get
        {
            return instance;
        }
    }

    protected override void OnEnable()
    {
        _Type = WeaponEnum.HeavyWeapon;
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
        // Sends any tween with id CameraShake to its start and plays it.
        DOTween.Goto("CameraShake", 0, true);
        transform.DOLocalMoveY(-0.12f, 0.4f).OnComplete(delegate
        {
            transform.DOLocalMoveY(0, 0.4f);
        });
        yield return null;
    }

    private float helpTimer = 0.0f;//用来计算出手是否调用

    private float timer = 0.2f;//每0.2秒判断一次是否碰撞
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        helpTimer += Time.fixedDeltaTime;
        // helpTimer adds up fixed steps, and the overlap check runs only once the total passes 0.2
        // seconds, then starts again from zero.
        if (helpTimer <= timer)
            return;
        helpTimer = 0;
        Vector3 pos = ForFriePos();
        Collider[] colls = Physics.OverlapSphere(pos, 8.0f);
        foreach (Collider col in colls)
        {
            if (col.tag == "Enemy")
            {
                StartCoroutine(col.GetComponent<EnemyBase>().ColorRed(true));

            }
        }
    }
}
