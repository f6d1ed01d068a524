/*
 * Tomato enemy that uses the easy bullet and has a death blast. The blast spawns the death effect
 * at the tomato and damages Enemy-tagged colliders near it.
 */
using UnityEngine;

public class TomatoEnemy : EnemyBase {

	protected override void Awake()
	{
		_myType = EnemyEnum.TomatoEnemy;
		bulletPath = "Prefabs/GameObject/Bullet/EnemyEasyBullet_01";
		base.Awake();

		myBullet = Resources.Load<GameObject>(bulletPath);
	}

	protected override Vector3 EnemyFrie()
	{
		base.EnemyFrie();
		return Vector3.one;
	}


	protected void ForAnimatorDeathBoomEvent()
	{
		Vector3 pos = transform.position;
		// The blast centre sits 1.2 units below the tomato, and the 10-unit radius is measured
		// from there.
		Vector3 blastCenter = new Vector3(pos.x, pos.y - 1.2f, pos.z);
		Collider[] col = Physics.OverlapSphere(blastCenter, 10.0f);

		ParticleSystem deatheff = Resources.Load<ParticleSystem>("Prefabs/Effect/DeathEff/" + DeadEff);
		ParticleSystem thisEff = Instantiate(deatheff);
		thisEff.transform.position = transform.position;
		thisEff.Play();
		DeathTools.Instance.ForDeath(thisEff.gameObject, 2.0f);

		foreach (Collider c in col)
		{
			// Wall cubes are skipped, and only colliders tagged Enemy take the tomato's attack as
			// damage.
			if (c.tag != "WallCube")
			{
				if (c.tag == "Enemy")
				{
					c.GetComponent<EnemyBase>().ForBeHurtHp(_Attack, 0, WeaponEnum.NullWeapon);
				}
			}
		}
	}
}
