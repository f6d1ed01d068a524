/*
 * Tallies kills per enemy ID for each weapon type. ForSaveKilledData picks one of five
 * dictionaries by WeaponEnum and creates it on first use. It then adds one to the count for
 * enemyIDKey and adds one to that weapon's total counter. NullWeapon records into _enemyDic and
 * also logs an error, while any other value only logs.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 武器杀敌数据
/// </summary>
public class WeaponKilledData : UnityInstanceBase<WeaponKilledData>
{
    /// <summary>
    /// Each dictionary stays null until its weapon records a first kill, so code that reads them
    /// has to handle null.
    /// </summary>
    public Dictionary<string, int> _baseDic;
    public Dictionary<string, int> _mainDic;
    public Dictionary<string, int> _rocketDic;
    public Dictionary<string, int> _heavyDic;
    public Dictionary<string, int> _enemyDic;


    /// <summary>
    /// Kills by this weapon so far plus one; each dictionary holds the kills of each enemy ID.
    /// </summary>
    private int _baseKilledNum = 1;
    /// <summary>
    /// The other four counters follow the same start-at-one rule, so after three main-weapon kills
    /// _mainKilledNum is 4.
    /// </summary>
    private int _mainKilledNum = 1;
    private int _rocketKilledNum = 1;
    private int _heavyKilledNum = 1;
    private int _enemyKilledNum = 1;




    protected override void Awake()
    {
        base.Awake();

    }


    /// <summary>
    /// 当武器杀死了敌人的时候记录[武器类型，杀死了谁[ID]]
    /// </summary>
    public void ForSaveKilledData(WeaponEnum weaponType, string enemyIDKey)
    {

        // Every case repeats the same steps on its own dictionary and counter. A weapon type
        // without a case reaches default, which only logs.
        switch (weaponType)
        {
            case WeaponEnum.BaseWeapon:
                if (_baseDic == null)
                {
                    _baseDic = new Dictionary<string, int>();
                }

                // Checking the key first lets a repeat enemy ID add one to its count instead of
                // making Add throw on a duplicate key.
                if (_baseDic.ContainsKey(enemyIDKey))
                {
                    // For example, two kills of enemy "A" leave _baseDic["A"] at 2 and
                    // _baseKilledNum at 3.
                    _baseDic[enemyIDKey] += 1;
                }
                else
                {
                    _baseDic.Add(enemyIDKey, 1);
                }

                _baseKilledNum += 1;
                break;
            case WeaponEnum.MainWeapon:
                if (_mainDic == null)
                {
                    _mainDic = new Dictionary<string, int>();
                }

                if (_mainDic.ContainsKey(enemyIDKey))
                {
                    _mainDic[enemyIDKey] += 1;
                }
                else
                {
                    _mainDic.Add(enemyIDKey, 1);
                }

                _mainKilledNum += 1;
                break;
            case WeaponEnum.RocketWeapon:
                if (_rocketDic == null)
                {
                    _rocketDic = new Dictionary<string, int>();
                }

                if (_rocketDic.ContainsKey(enemyIDKey))
                {
                    _rocketDic[enemyIDKey] += 1;
                }
                else
                {
                    _rocketDic.Add(enemyIDKey, 1);
                }

                _rocketKilledNum += 1;
                break;
            case WeaponEnum.HeavyWeapon:

                if (_heavyDic == null)
                {
                    _heavyDic = new Dictionary<string, int>();
                }

                if (_heavyDic.ContainsKey(enemyIDKey))
                {
                    _heavyDic[enemyIDKey] += 1;
                }
                else
                {
                    _heavyDic.Add(enemyIDKey, 1);
                }
                _heavyKilledNum += 1;
                break;
            // NullWeapon still updates _enemyDic and _enemyKilledNum, and the error log that
            // follows does not undo that record.
            case WeaponEnum.NullWeapon:

                if (_enemyDic == null)
                {
                    _enemyDic = new Dictionary<string, int>();
                }

                if (_enemyDic.ContainsKey(enemyIDKey))
                {
                    _enemyDic[enemyIDKey] += 1;
                }
                else
                {
                    _enemyDic.Add(enemyIDKey, 1);
                }

                _enemyKilledNum += 1;
                Debug.LogError("不需要记录的 被谁杀死的死亡[目前就是西红柿 自爆走这里]~");
                break;
            // Unhandled enum values change no state.
            default:
                Debug.LogError("不可以走这里 ~");
                break;
        }

    }

}
