/*
 * Watermelon enemy with a fixed type that loads the hard enemy bullet prefab after base Awake.
 */
using UnityEngine;

public class WatermelonEnemy : EnemyBase {

	protected override void Awake()
	{
		_myType = EnemyEnum.WatermelonEnemy;
		bulletPath = "Prefabs/GameObject/Bullet/EnemyHardBullet_01";
		base.Awake();
		myBullet = Resources.Load<GameObject>(bulletPath);
	}

    protected override Vector3 EnemyFrie()
    {
		base.EnemyFrie();
		return Vector3.one;
    }
}
