/*
 * Fly enemy that sets its bullet path before base Awake and loads the prefab after it, leaving
 * firing to the base.
 */
using UnityEngine;

/// <summary>
/// 苍蝇敌人
/// 只有攻击逻辑
/// 其他继承敌人基类
/// </summary>
public class FlyEnemy : EnemyBase
{
    protected override void Awake()
    {
        bulletPath = "Prefabs/GameObject/Bullet/EnemyEasyBullet_01";

        base.Awake();

        myBullet = Resources.Load<GameObject>(bulletPath);
    }

    protected override Vector3 EnemyFrie()
    {
        base.EnemyFrie();
        return Vector3.one;
    }

}
