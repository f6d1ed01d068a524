/*
 * Heavy sniper bullet: any trigger hit damages every Enemy-tagged collider within 10 units of a
 * point 1.2 units below the bullet. It spawns the explosion effect unless the collider hit is
 * tagged WallCube, destroys itself unless that collider is tagged Bullet, and plays the boom
 * sound. Instance holds whichever heavy bullet ran Awake last.
 */
using UnityEngine;

/// <summary>
/// 重狙子弹
/// </summary>
public class HeavyBullet : BulletBase
{
    private static HeavyBullet instance;
    public static HeavyBullet Instance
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

    protected override void OnTriggerEnter(Collider collider)
    {
        //获取大爆炸特效位置 当前子弹的位置
        Vector3 pos = transform.position; //得到了爆炸效果的位置
        Vector3 newPos = new Vector3(pos.x, pos.y - 1.2f, pos.z);

        //寻找子弹落到地面周边尽可能远的物体 敌人还是墙 还是靶子
        Collider[] colls = Physics.OverlapSphere(newPos, 10);
        //做有关系的事
        foreach (var item in colls)
        {
            if (item.tag != "WallCube") //撞到墙别管
            {
                if (item.tag == "Enemy") //撞到其他敌人要造成伤害
                {
                    item.GetComponent<EnemyBase>().ForBeHurtHp(_Attack, 0, _weaponType);
                }
                if (effectGo == null) //排错爆炸这里为空
                {
                    Debug.LogError("特效是空的");
                }
            }
        }

        //防止撞到自己
        if (collider.tag != "WallCube" && effectGo != null)
        {
            //创建大爆炸
            GameObject go = Instantiate(effectGo, transform.position, Quaternion.identity);
            DeathTools.Instance.ForDeath(go, 1.2f);
        }
        if (collider.tag != "Bullet") //撞到墙别管
        {
            Destroy(gameObject); //删除自己
        }

        AudioManager.Instance.PlayAudioEffect(BoomSound); //无法销毁事件下 告诉播放器播放对应音效

        Debug.LogError("碰到的名字" + collider.name + "销毁自己+++");
    }
}
