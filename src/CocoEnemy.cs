/*
 * Coconut enemy that loads the EnemyCocoBullet_02 prefab. Its alpha overrides always pass true to
 * the base, whatever argument they get, and firing defers to the base and returns Vector3.one.
 */
using UnityEngine;

/// <summary>
/// 椰子敌人
/// </summary>
public class CocoEnemy : EnemyBase
{
    protected override void Awake()
    {
        _myType = EnemyEnum.CocoEnemy;

        bulletPath = "Prefabs/GameObject/Bullet/EnemyCocoBullet_02";

        base.Awake();

        myBullet = Resources.Load<GameObject>(bulletPath);
    }

    protected override void EnemyDefAlphaFalse(bool isChg = true)
    {
        base.EnemyDefAlphaFalse(true);
    }

    protected override void EnemyDefAlphaTrue(bool isChg = true)
    {
        base.EnemyDefAlphaTrue(true);
    }

    protected override Vector3 EnemyFrie()
    {
        base.EnemyFrie();
        return Vector3.one;
    }
}
