/*
 * Enemy whose type is read from its GameObject name and which loads the easy enemy bullet after
 * base Awake.
 */
using UnityEngine;

public class PearEnemy : EnemyBase {

	protected override void Awake()
	{
		// For example, "PearEnemy(Clone)" gives "PearEnemy"; Parse throws if that is not an
		// EnemyEnum name.
		string[] split = gameObject.name.Split('(');
		_myType = (EnemyEnum)System.Enum.Parse(typeof(EnemyEnum), split[0]);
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
