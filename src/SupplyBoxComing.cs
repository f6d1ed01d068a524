/*
 * Spawns supply boxes at random positions after a delay. Awake sets the timing and count limits
 * and loads the two box prefabs. ForSupplyBoxComing waits _appearTime seconds and then starts
 * ForCloneSupplyBox. ForCloneSupplyBox restarts itself every _timer seconds, picking a bullet or
 * health box at random each time, until both spawned counts reach their limits.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SupplyBoxComing : UnityInstanceBase<SupplyBoxComing>
{

    public string ApperTime; //开始出现的时间
    public string Timer; //克隆的时间间隔
    public string BulletBoxNum; //子弹补给箱数量
    public string HpBoxNum; //血量补给箱数量


    //臨時拿來使用的
    public float _appearTime;
    public float _timer;
    public int _bulletBoxNum;
    /// <summary>
    /// The _help counters hold how many boxes of each type have already been spawned, and they are
    /// compared with _bulletBoxNum and _hpBoxNum.
    /// </summary>
    public int _helpBulletBoxNum;
    public int _hpBoxNum;
    public int _helpHpBoxNum;

    public GameObject _bulletBox;
    public GameObject _hpBox;


    protected override void Awake()
    {
        base.Awake();
        StartCoroutine(ForInitializeSqlite());
        Initialize();


    }

    void Initialize()
    {
        _bulletBox = Resources.Load<GameObject>("Prefabs/GameObject/SupplyBox/SupplyBulletBox_01");
        _hpBox = Resources.Load<GameObject>("Prefabs/GameObject/SupplyBox/SupplyHpBox_01");
    }


    IEnumerator ForInitializeSqlite()
    {
        // A coroutine runs synchronously up to its first yield, so these values are set before
        // Awake returns. With _bulletBoxNum at 0, only health boxes ever spawn.
        _appearTime = 26;
        _timer = 3.8f;
        _bulletBoxNum = 0;
        _hpBoxNum = 20;

        yield return null;

    }


    void Start()
    {

    }

    #region 补给箱生成
    public void ForSupplyBoxComing()
    {
        StartCoroutine(HelpSupplyBoxComing());
    }

    IEnumerator HelpSupplyBoxComing()
    {
        yield return new WaitForSeconds(_appearTime);
        int _range = UnityEngine.Random.Range(0, 2);
        // The string form of StartCoroutine passes _range to ForCloneSupplyBox as its single
        // argument.
        StartCoroutine("ForCloneSupplyBox", _range);
    }

    IEnumerator ForCloneSupplyBox(int _range)
    {
        // A roll for a type already at its limit spawns nothing but still waits _timer and rolls
        // again. With the values above, every 0 roll skips, so the 20 health boxes take about 40
        // rolls on average.
        if (_helpBulletBoxNum < _bulletBoxNum || _helpHpBoxNum < _hpBoxNum)
        {

            switch (_range)
            {
                case 0:
                    if (_helpBulletBoxNum < _bulletBoxNum)
                    {
                        //子弹补给箱
                        GameObject _temp = Instantiate(_bulletBox);
                        HelpCloneTran(_temp);
                        _helpBulletBoxNum += 1;
                    }
                    break;
                case 1:
                    if (_helpHpBoxNum < _hpBoxNum)
                    {
                        //血量补给箱
                        GameObject _temp = Instantiate(_hpBox);
                        HelpCloneTran(_temp);
                        _helpHpBoxNum += 1;
                    }
                    else
                    {
                        Debug.LogError("血量补给我已经全部克隆完了");
                    }

                    break;

                default:
                    Debug.LogError("这里不可以走");
                    break;
            }

            yield return new WaitForSeconds(_timer);
            int _nextRange = UnityEngine.Random.Range(0, 2);
            StartCoroutine("ForCloneSupplyBox", _nextRange);
        }
        else
        {
            Debug.LogError("所有补给克隆完毕");
            StopCoroutine("ForCloneSupplyBox");
        }

    }

    void HelpCloneTran(GameObject go)
    {
        // The int form of Random.Range excludes its upper bound, giving x in −70..69, y in 90..119
        // and z in 20..69.
        int randomX = UnityEngine.Random.Range(-70, 70);
        int randomY = UnityEngine.Random.Range(90, 120);
        int randomZ = UnityEngine.Random.Range(20, 70);
        go.transform.position = new Vector3(randomX, randomY, randomZ);
    }

    #endregion



}
