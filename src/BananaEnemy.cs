using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 香蕉敌人
/// </summary>
public class BananaEnemy : EnemyBase
{
    private Animator _umbrella;

    protected override void Awake()
    {
        _umbrella = transform.Find("Model/Umbrella").GetComponent<Animator>();

        bulletPath = "Prefabs/GameObject/Bullet/EnemyEasyBullet_01";

        base.Awake();

        myBullet = Resources.Load<GameObject>(bulletPath);
    }

    protected override Vector3 EnemyFrie()
    {
        base.EnemyFrie(); //预留功能
        return Vector3.one;
    }

    /// <summary>
    /// Base collision handling is held back until the umbrella and fly-down animations have played
    /// for 1.2 s; once the umbrella is gone, collisions go straight to it.
    /// </summary>
    public override void OnCollisionEnter(Collision col)
    {
        if (_umbrella == null)
        {
            base.OnCollisionEnter(col);
            return;
        }
        _umbrella.SetBool("IsUmbrellaDown", true);
        this.GetComponent<Animator>().SetBool("IsFlyDown", true);
        StartCoroutine(ForPlayFlyDown(col));
    }

    IEnumerator ForPlayFlyDown(Collision col)
    {
        yield return new WaitForSeconds(1.2f);
        // A second collision within the 1.2 s runs this twice; the umbrella goes once.
        if (_umbrella != null)
            Destroy(_umbrella.gameObject);
        this.GetComponent<Animator>().SetBool("IsOnGroud", true);
        // IsOnGroud stays true for one frame and is then reset, so the Animator sees a short
        // pulse.
        yield return null;
        this.GetComponent<Animator>().SetBool("IsOnGroud", false);
        base.OnCollisionEnter(col);
    }
}
