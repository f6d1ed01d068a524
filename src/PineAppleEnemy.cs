/*
 * Pineapple enemy with a fixed type and the easy bullet path set before base Awake; the prefab
 * loads after it.
 */
using UnityEngine;

public class PineAppleEnemy : EnemyBase {
	protected override void Awake()
	{
		_myType = EnemyEnum.PineAppleEnemy;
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
