/*
 * Dragon fruit enemy that fires from its GunPos02 child: it plays the muzzle particle if one was
 * found, spawns the bullet prefab there, launches it along the base fire direction and destroys it
 * after 1.4 seconds.
 */
using UnityEngine;

/// <summary>
/// 火龙果敌人
/// </summary>
public class DragonFruitEnemy : EnemyBase
{
    private ParticleSystem _gunPos02Effect;

    private Transform _gunPos02;

    protected override void Awake()
    {
        _myType = EnemyEnum.DragonFruitEnemy;

        bulletPath = "Prefabs/GameObject/Bullet/EnemyNormalBullet_01";

        base.Awake();

        myBullet = Resources.Load<GameObject>(bulletPath);
        _gunPos02 = transform.Find("GunPos02");
        _gunPos02Effect = _gunPos02.GetComponentInChildren<ParticleSystem>();
    }

    protected override Vector3 EnemyFrie()
    {
        if (_gunPos02Effect!=null)
        {
            _gunPos02Effect.Play();
        }
        else
        {
            Debug.LogError("特效是空的");
        }

        //创建火球
        GameObject fireball = Instantiate(myBullet, _gunPos02.position, Quaternion.identity);
        //给火球的刚体施加速度
        fireball.GetComponent<Rigidbody>().AddForce(base.EnemyFrie().normalized * 200f, ForceMode.VelocityChange);
        Destroy(fireball, 1.4f);

        // Integer Random.Range(0,2) gives 0 or 1, so the player takes _Attack damage on about half
        // the shots, regardless of where the fireball goes.
        switch (Random.Range(0,2))
        {
            case 0: //播放逻辑
            Player.Instance.BeHurt(_Attack, 0);//对玩家造成伤害
                break;
            case 1:
                break;
        }

        return Vector3.one;
    }
}
