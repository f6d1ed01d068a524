/*
 * Recomputes the progress of three daily tasks and writes it to the DailyTaskCfg table.
 * ForHelpReadSaveDailyTaskData reads the task IDs saved under PlayerPrefs keys "1", "2" and "3",
 * loads each task's row through Model.Instance.ReadDailyTaskCfg, and ForQuestion routes it by its
 * LockStyle column. "true" tasks count games played from the LevelGameNum and EndLessGameNum
 * PlayerPrefs counters; "false" tasks count kills read from WeaponKilledData through
 * ReadKilledOverData. Both paths store a ratio of current count to target count in LimitProgress.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 检测每日任务数据是否完成
/// </summary>
public class HelpCheckDailyData : UnityInstanceBase<HelpCheckDailyData>
{
    /// <summary>
    /// Refilled from WeaponKilledData.Instance at the start of each ReadKilledOverData call; a null
    /// dictionary contributes no kills.
    /// </summary>
    private Dictionary<string, int> baseDic;
    private Dictionary<string, int> mainDic;
    private Dictionary<string, int> rocketDic;
    private Dictionary<string, int> heavyDic;
    private Dictionary<string, int> enemyDic;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 枚举用来应对一个任务两种条件
    /// </summary>
    private enum WhichOne
    {
        nullTask = 0,
        levelGameTask = 1,
        endLessTask = 2,
        /// <summary>
        /// Task whose LimitGamesType names two modes; the level and endless game counters are added
        /// together and compared with the sum of both targets.
        /// </summary>
        LevelAdEndTask = 3,
    }

    /// <summary>
    /// The three tasks are handled in order 1, 2, 3; an exception from one (a missing ID or a
    /// number that does not parse) stops the tasks after it.
    /// </summary>
    public void ForHelpReadSaveDailyTaskData()
    {
        // 1 读取每日任务的ID 先进来的ID放在第一个 更替的ID放在后面
        string _dailyTaskID1 = PlayerPrefs.GetString("1");
        string _dailyTaskID2 = PlayerPrefs.GetString("2");
        string _dailyTaskID3 = PlayerPrefs.GetString("3");

        // 2 根据ID查询数据 以及修改数据
        Dictionary<string, List<string>> _dicID1 = Model.Instance.ReadDailyTaskCfg(_dailyTaskID1 , false);
        Dictionary<string, List<string>> _dicID2 = Model.Instance.ReadDailyTaskCfg(_dailyTaskID2 , false);
        Dictionary<string, List<string>> _dicID3 = Model.Instance.ReadDailyTaskCfg(_dailyTaskID3 , false);

        // 3 根据LockStyle判断任务类型
        ForQuestion(_dicID1, _dailyTaskID1);
        ForQuestion(_dicID2, _dailyTaskID2);
        ForQuestion(_dicID3, _dailyTaskID3);
    }

    /// <summary>
    /// 问题提出关键
    /// </summary>
    private void ForQuestion(Dictionary<string, List<string>> dicID, string ID)
    {
        // 只读 一个LockStyle字段
        string _question = dicID[ID][9];
        if(_question == "true")
        {
            Debug.LogError("进入关卡无尽模式次数任务");
            HelpLockStyleTrueFalse(true, ID, dicID);
        }
        else if(_question == "false")
        {
            Debug.LogError("进入某种枪ID击杀某种ID怪任务");
            HelpLockStyleTrueFalse(false, ID, dicID);
        }
        else
        {
            Debug.LogError("必须为true或者false");
        }
    }

    private void HelpLockStyleTrueFalse(bool lockStyle , string _dailyTaskID, Dictionary<string, List<string>> _dailyTaskDic )
    {
        if (lockStyle)
            ForLockStyleTrue(_dailyTaskID, _dailyTaskDic);
        else
            ForLockStyleFalse(_dailyTaskID, _dailyTaskDic);
    }

    /// <summary>
    /// 检测关卡任务和无尽模式任务的进度
    /// </summary>
    private void ForLockStyleTrue(string ID, Dictionary<string, List<string>> _dailyDic)
    {
        // The progress calculation below depends only on column 6, LimitGamesType.
        string _dailyTaskID = _dailyDic[ID][0];
        string _dailyTaskMessage = _dailyDic[ID][1];
        string _dailyTaskType = _dailyDic[ID][2];
        string _limitCountSum = _dailyDic[ID][3];
        string _limitProgress = _dailyDic[ID][4];
        string _limitGoldNum = _dailyDic[ID][5];
        string _limitGamesType = _dailyDic[ID][6];
        string _startTime = _dailyDic[ID][10];
        // 三种情况 1 有“|” 而且是关卡结束 和无尽模式
        // 还有两种情况 一种是“LevelGame-10” 一种是“EndLess-10” 只有一个模式 需分别判断  
        string[] _limitGamesTypeArray = _limitGamesType.Split('|');
        string _which = string.Empty;
        string _WhichEnd = string.Empty;
        WhichOne _whichOne = WhichOne.nullTask;
        if (_limitGamesTypeArray.Length == 1)
        {
            _which = _limitGamesTypeArray[0];
            string[] _whichArray = _which.Split('-');
            if (_whichArray[0] == "LevelGame")
            {
                _whichOne = WhichOne.levelGameTask;
            }
            else
            {
                _whichOne = WhichOne.endLessTask;
            }
        }
        else if (_limitGamesTypeArray.Length == 2)
        {
            _which = _limitGamesTypeArray[0];
            _WhichEnd = _limitGamesTypeArray[1];
            _whichOne = WhichOne.LevelAdEndTask;
        }
        else
        {
            // Three or more parts log an error and leave _whichOne as nullTask, so the progress
            // stays 0 and the default branch below logs again.
            Debug.LogError("不允许出现2个以上或者无值,_LimitGamesType");
        }
        // A part without a "-" leaves its target at 0; the text after the first "-" must parse as
        // a float or float.Parse throws.
        string[] _whichArray_1 = _which.Split('-');
        string[] _whichArray2 = _WhichEnd.Split('-');
        // 上限数值
        float _topNumFront = 0;
        float _topNumLast = 0;
        if (_whichArray_1.Length >= 2)
        {
            _topNumFront = float.Parse(_whichArray_1[1]);
        }
        if (_whichArray2.Length >= 2)
        {
            _topNumLast = float.Parse(_whichArray2[1]);
        }
        // Worked example: "LevelGame-10|EndLess-5" gives 10 + 5 = 15 as the target.
        float _topNumAll = _topNumFront + _topNumLast;
        // 当前进度数值
        float _currentProgress = 0;
        // The counters are stored as strings in PlayerPrefs; a missing key adds nothing, so a task
        // with no games played gets progress 0.
        switch (_whichOne)
        {
            case WhichOne.levelGameTask:
                if (PlayerPrefs.HasKey("LevelGameNum"))
                {
                    _currentProgress += float.Parse(PlayerPrefs.GetString("LevelGameNum"));
                }
                break;
            case WhichOne.endLessTask:
                if (PlayerPrefs.HasKey("EndLessGameNum"))
                {
                    _currentProgress += float.Parse(PlayerPrefs.GetString("EndLessGameNum"));
                }
                break;
            case WhichOne.LevelAdEndTask:
                if (PlayerPrefs.HasKey("LevelGameNum"))
                {
                    _currentProgress += float.Parse(PlayerPrefs.GetString("LevelGameNum"));
                }
                if (PlayerPrefs.HasKey("EndLessGameNum"))
                {
                    _currentProgress += float.Parse(PlayerPrefs.GetString("EndLessGameNum"));
                }
                break;
            default:
                Debug.LogError("不可以走这里,传值有问题");
                break;
        }
        // 4 更新完成后的数据
        float _progress = _currentProgress / _topNumAll;
        // The float is concatenated using the current culture's formatting, and the ID is quoted
        // after ForEscapeSql doubles any single quote.
        string _sqlMessage = @"update DailyTaskCfg set LimitProgress = '" +
            _progress +
            "' where ID = '" + ForEscapeSql(ID) + "'";
        SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, _sqlMessage);
    }

    /// <summary>
    /// 检测击杀任务完成度 
    /// </summary>
    private void ForLockStyleFalse(string ID, Dictionary<string, List<string>> _dailyDic)
    {
        // The kill calculation depends on column 7, a WeaponEnum name, and column 8, the enemy
        // list.
        string _dailyTaskID = _dailyDic[ID][0];
        string _dailyTaskMessage = _dailyDic[ID][1];
        string _dailyTaskType = _dailyDic[ID][2];
        string _limitCountSum = _dailyDic[ID][3];
        string _limitProgress = _dailyDic[ID][4];
        string _limitGoldNum = _dailyDic[ID][5];
        string _weaponType = _dailyDic[ID][7];
        string _enemyType = _dailyDic[ID][8];
        string _startTime = _dailyDic[ID][10];
        // 2 获取需要检测的击杀任务数据
        // 得到枪支类型
        WeaponEnum _weaponEnum = (WeaponEnum)System.Enum.Parse(typeof(WeaponEnum), _weaponType);
        // 得到怪物ID和数量
        string[] _messageArray = _enemyType.Split('|');
        Dictionary<string, float> _enemyDic = new Dictionary<string, float>();
        for (int i = 0; i < _messageArray.Length; i++)
        {
            string[] _id_NumArray = _messageArray[i].Split('-');
            _enemyDic.Add(_id_NumArray[0], float.Parse(_id_NumArray[1]));
        }

        // __获得上限的数值返回计数
        // 得到限制杀敌上限
        float _limitTopNum = 0;
        foreach (var value in _enemyDic.Values)
        {
            _limitTopNum += value;
        }
        // __获得当前数值返回计数
        // 得到真实杀怪数量
        float _currentEnemyNum = 0;
        // Each listed enemy's kills with the task's weapon are added uncapped, so kills beyond one
        // enemy's requirement still raise the overall ratio.
        foreach (var key in _enemyDic.Keys)
        {
            _currentEnemyNum += ReadKilledOverData(_weaponEnum, key);
        }

        // 4 在完成度查询数据库 叠加 保存结果
        float _numLast = _currentEnemyNum / _limitTopNum;
        // 在查询
        string _sqlMessage = @"select LimitProgress from DailyTaskCfg where ID = '" + ForEscapeSql(ID) + "'";
        List<string> _queryData = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, _sqlMessage);
        float _lastNum = 0;
        foreach (string progress in _queryData)
        {
            _lastNum += float.Parse(progress);
        }
        // 在叠加
        string _sqlMessage2 = @"update DailyTaskCfg set LimitProgress = '" +
            (_numLast + _lastNum) +
            "' where ID = '" + ForEscapeSql(ID) + "'";
        SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, _sqlMessage2);
    }

    /// <summary>
    /// 读取 返回 击杀敌人数量
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="enemyID"></param>
    private int ReadKilledOverData(WeaponEnum weaponType, string enemyID)
    {
        baseDic = WeaponKilledData.Instance._baseDic;
        mainDic = WeaponKilledData.Instance._mainDic;
        rocketDic = WeaponKilledData.Instance._rocketDic;
        heavyDic = WeaponKilledData.Instance._heavyDic;
        enemyDic = WeaponKilledData.Instance._enemyDic;

        int _baseCount = 0;
        int _mainCount = 0;
        int _rocketCount = 0;
        int _heavyCount = 0;
        int _enemyCount = 0;

        int _weaponAllCount = 0;
        int _enemyAllCount = 0;

        int _baseCountChild = 0;
        int _mainCountChild = 0;
        int _rocketCountChild = 0;
        int _heavyCountChild = 0;
        int _enemyCountChild = 0;

        if (baseDic != null)
        {
            if (baseDic.ContainsKey(enemyID))
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为" + baseDic[enemyID]);
                // _weaponAllCount accumulates this enemy's kills across every dictionary and is
                // returned only for NullWeapon.
                _weaponAllCount += baseDic[enemyID];
                _baseCountChild = baseDic[enemyID];
            }
            else
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为0个");
            }
            foreach (var count in baseDic.Values)
            {
                _baseCount += count;
            }
            Debug.LogError("手枪武器击杀敌人总数" + _baseCount);
        }
        if (mainDic != null)
        {
            if (mainDic.ContainsKey(enemyID))
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为" + mainDic[enemyID]);
                _weaponAllCount += mainDic[enemyID];
                _mainCountChild = mainDic[enemyID];
            }
            else
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为0个");
            }
            foreach (var count in mainDic.Values)
            {
                _mainCount += count;
            }
            Debug.LogError("机枪武器击杀敌人总数" + _mainCount);
        }
        if (rocketDic != null)
        {
            if (rocketDic.ContainsKey(enemyID))
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为" + rocketDic[enemyID]);
                _weaponAllCount += rocketDic[enemyID];
                _rocketCountChild = rocketDic[enemyID];
            }
            else
            {
                Debug.LogError("手枪击杀的ID为" + enemyID + "的数量为0个");
            }
            foreach (var count in rocketDic.Values)
            {
                _rocketCount += count;
            }
            Debug.LogError("火箭筒武器击杀敌人总数" + _rocketCount);
        }
        if (heavyDic != null)
        {
            if (heavyDic.ContainsKey(enemyID))
            {
                Debug.LogError("迫击炮击杀的ID为" + enemyID + "的数量为" + heavyDic[enemyID]);
                _weaponAllCount += heavyDic[enemyID];
                _heavyCountChild = heavyDic[enemyID];
            }
            else
            {
                Debug.LogError("迫击炮击杀的ID为" + enemyID + "的数量为0个");
            }
            foreach (var count in heavyDic.Values)
            {
                _heavyCount += count;
            }
            Debug.LogError("迫击炮武器击杀敌人总数" + _heavyCount);
        }
        if (enemyDic != null)
        {
            if (enemyDic.ContainsKey(enemyID))
            {
                Debug.LogError("西红柿击杀的ID为" + enemyID + "的数量为" + enemyDic[enemyID]);
                _weaponAllCount += enemyDic[enemyID];
                _enemyCountChild = enemyDic[enemyID];
            }
            else
            {
                Debug.LogError("西红柿击杀的ID为" + enemyID + "的数量为0个");
            }
            foreach (var count in enemyDic.Values)
            {
                _enemyCount += count;
            }
            Debug.LogError("西红柿武器击杀敌人总数" + _enemyCount);
        }

        // Sum of every kill in all five dictionaries; returned only for NullWeapon with "0000".
        _enemyAllCount = _baseCount + _mainCount + _rocketCount + _heavyCount + _enemyCount;
        Debug.LogError("这一局击杀总的敌人数量" + _enemyAllCount);
        // Example: baseDic {101: 2, 102: 4} and mainDic {101: 1}, others null: BaseWeapon with
        // "101" gives 2, BaseWeapon with "0000" gives 6, NullWeapon with "101" gives 3, NullWeapon
        // with "0000" gives 7. The fifth dictionary, enemyDic, counts only in the NullWeapon
        // results.
        switch (weaponType)
        {
            case WeaponEnum.NullWeapon:
                if (enemyID == "0000")
                {
                    return _enemyAllCount;
                }
                else
                {
                    return _weaponAllCount;
                }
            case WeaponEnum.BaseWeapon:
                if (enemyID == "0000")
                {
                    return _baseCount;
                }
                else
                {
                    return _baseCountChild;
                }
            case WeaponEnum.MainWeapon:
                if (enemyID == "0000")
                {
                    return _mainCount;
                }
                else
                {
                    return _mainCountChild;
                }
            case WeaponEnum.RocketWeapon:
                if (enemyID == "0000")
                {
                    return _rocketCount;
                }
                else
                {
                    return _rocketCountChild;
                }
            case WeaponEnum.HeavyWeapon:
                if (enemyID == "0000")
                {
                    return _heavyCount;
                }
                else
                {
                    return _heavyCountChild;
                }
            default:
                break;
        }
        // Any other WeaponEnum value yields 0 kills.
        return 0;
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL string literal; null stays
    /// null.
    /// </summary>
    private static string ForEscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
