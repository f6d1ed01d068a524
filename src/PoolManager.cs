/*
 * Pools bullet objects per weapon type, up to 10 each. Spawn has ReturnBulletIndex point the
 * shared goList at that weapon's list. Below 10 objects it instantiates the prefab at path and
 * adds it. Otherwise it reuses the entry at that weapon's round-robin slot and reactivates it.
 * After 5 seconds, UnSpawn strips each spawned or reused bullet's Rigidbody, moves it far away and
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 对象池
/// 实例化管理器
/// 
/// </summary>
public class PoolManager : UnityInstanceBase<PoolManager>
{
    private List<GameObject> goList;
    private List<GameObject> baseBulletList = new List<GameObject>();
    private List<GameObject> mainBulletList = new List<GameObject>();
    private List<GameObject> rocketBulletList = new List<GameObject>();
    private List<GameObject> heavyBulletList = new List<GameObject>();

    private int bulletIndex;
    private int baseBulletIndex;
    private int mainBulletIndex;
    private int rocketBulletIndex;
    private int heavyBulletIndex;
    private bool isCan;

    /// <summary>
    /// This is the most objects kept per weapon list, and each slot counter wraps at it.
    /// </summary>
    private int canHaveNum = 10;

    public GameObject Spawn(WeaponEnum weaponType,string path)
    {
        GameObject go = null; //错误检查
        // Passing false here only points goList at the weapon's list; no counter moves.
        ReturnBulletIndex(weaponType, false);
        if (goList.Count < canHaveNum)
        {
            go = Instantiate(Resources.Load(path)) as GameObject; //错误检查
            goList.Add(go);
            StartCoroutine(UnSpawn(go));
        }
        else
        {
            // Passing true advances this weapon's counter and stores the slot in bulletIndex,
            // which picks the reused object below.
            ReturnBulletIndex(weaponType, true);
            go = goList[bulletIndex];
            go.SetActive(true);
            StartCoroutine(UnSpawn(go));
        }
        return go;
    }

    /// <summary>
    /// 有四次同一段代码，提出来比较好
    /// </summary>
    /// <param name="weaponType"></param>
    /// <returns></returns>
    private int ReturnBulletIndex(WeaponEnum weaponType,bool isCan)
    {
        switch (weaponType)
        {
            case WeaponEnum.BaseWeapon:
                goList = baseBulletList;
                ForHelpIndex(weaponType, isCan);
                return baseBulletIndex;
            case WeaponEnum.MainWeapon:
                goList = mainBulletList;
                ForHelpIndex(weaponType, isCan);
                return mainBulletIndex;
            case WeaponEnum.RocketWeapon:
                goList = rocketBulletList;
                ForHelpIndex(weaponType, isCan);
                return rocketBulletIndex;
            case WeaponEnum.HeavyWeapon:
                goList = heavyBulletList;
                ForHelpIndex(weaponType, isCan);
                return heavyBulletIndex;
            default:
                Debug.LogError("不可以传空的武器枚举过来");
                return 0;
        }
    }

    private void ForHelpIndex(WeaponEnum weaponType,bool isCan)
    {
        if (!isCan)
            return;

        isCan = false;

        switch (weaponType)
        {
            case WeaponEnum.BaseWeapon:
                // The counter wraps after 9. For example, after slot 9 is handed out the counter
                // is 10, so the next call resets it to 0 and hands out slot 0, giving the order
                // 0..9, 0, 1, and so on.
                if (baseBulletIndex > canHaveNum - 1)
                {
                    baseBulletIndex = 0;
                }
                bulletIndex = baseBulletIndex++;
                break;
            case WeaponEnum.MainWeapon:
                if (mainBulletIndex > canHaveNum - 1)
                {
                    mainBulletIndex = 0;
                }

                bulletIndex = mainBulletIndex++;
                break;
            case WeaponEnum.RocketWeapon:
                if (rocketBulletIndex > canHaveNum - 1)
                {
                    rocketBulletIndex = 0;
                }
                bulletIndex = rocketBulletIndex++;
                break;
            case WeaponEnum.HeavyWeapon:
                if (heavyBulletIndex > canHaveNum - 1)
                {
                    heavyBulletIndex = 0;
                }
                bulletIndex = heavyBulletIndex++;
                break;
            default:
                Debug.LogError("不可以传空的武器枚举过来");
                break;
        }
    }

    public IEnumerator UnSpawn(GameObject go)
    {
        yield return new WaitForSeconds(5f);
        // The Rigidbody is destroyed here, so a reused bullet comes back without one unless other
        // code adds it again.
        Destroy(go.transform.GetComponent<Rigidbody>());
        go.transform.position = new Vector3(1000, -100, 1000);
        go.SetActive(false);
    }

    public void Clear()
    {
        // Only the list goList points to is cleared, which is the weapon of the last Spawn; the
        // slot counters keep their values, and goList is null before any Spawn.
        goList.Clear();
    }
}
