/*
 * Data access singleton that turns SQLite queries into dictionaries keyed by the requested ID.
 * Each reader builds a select on one config table, runs it through
 * SqliteTools.Instance.ForExecutePlayerMessage and wraps the returned list of column values. The
 * level, endless and weapon readers reuse member dictionaries, while the others build a new
 * dictionary per call. Every string ID is passed through ForEscapeSql before being placed between
 * single quotes.
 */
using System.Collections.Generic;


public class Model : UnityInstanceBase<Model>
{
    /// <summary>
    /// 这个字典是关卡5大关卡的信息
    /// </summary>
    public Dictionary<string, List<List<string>>> bigLevelDic;

    /// <summary>
    /// 这个字典是无尽模式关卡的信息
    /// </summary>
    public Dictionary<string, List<string>> endLessDIc;

    /// <summary>
    /// endLessDIc and this dictionary are cleared on every read, so a reference a caller keeps
    /// holds only the most recent row.
    /// </summary>
    public Dictionary<string, List<string>> weaponDic;
    //读取表的次数
    private int length = 8;

    public Model()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        ForInitialize();
    }

    private void ForInitialize()
    {
        // All three dictionaries are created in Awake, so the readers that use them depend on this
        // singleton having woken first.
        bigLevelDic = new Dictionary<string, List<List<string>>>();
        endLessDIc = new Dictionary<string, List<string>>();
        weaponDic = new Dictionary<string, List<string>>();
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    public static string ForEscapeSql(string value)
    {
        // Doubling single quotes lets a value sit inside a quoted SQL literal, so it's becomes
        // it''s; null passes through unchanged.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 数据库存储每一个小关卡的信息 bigLeve以1-2这样表示，遍历1-2 到 1-8
    /// </summary>
    public Dictionary<string, List<List<string>>> ReadLevelGameData(int bigLevelIDNum)
    {
        List<List<string>> smallCell = new List<List<string>>();
        for (int i = 1; i <= length; i++)
        {
            // Small levels are queried one at a time by IDs of the form big-small, so big level 2
            // reads 2-1 up to 2-8.
            string stringsql = "select * from LevelGameCfg where  ID= '" + bigLevelIDNum.ToString() + "-" + i.ToString() + "'";
            List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
            smallCell.Add(temp);
        }
        // bigLevelDic keeps its entries across calls; reading a big level again replaces its rows.
        bigLevelDic[bigLevelIDNum.ToString()] = smallCell;
        // The whole shared dictionary is returned, so callers index it by the big level number as
        // text.
        return bigLevelDic;
    }

    /// <summary>
    /// 执行无尽模式字典查询
    /// </summary>
    public Dictionary<string, List<string>> ReadEndLessGameData(string endLessID)
    {
        string stringsql = "select * from EndLessGameCfg where  ID= '" + ForEscapeSql(endLessID) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        // Clearing before Add keeps Add from throwing on a repeated ID and leaves exactly one
        // entry.
        endLessDIc.Clear();
        endLessDIc.Add(endLessID, temp);
        return endLessDIc;
    }

    /// <summary>
    /// 执行武器配表数据查询
    /// </summary>
    public Dictionary<string, List<string>> ReadWeaponData(string weaponID)
    {
        string stringsql = "select * from WeaponCfg where  ID = '" + ForEscapeSql(weaponID.ToString()) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        weaponDic.Clear();
        // The key is the ID as given, so callers can index the result with the same string they
        // passed.
        weaponDic.Add(weaponID.ToString(), temp);
        return weaponDic;
    }

    /// <summary>
    /// 执行子弹配表数据
    /// </summary>
    public Dictionary<string, List<string>> ReadBulletData(string bulletID)
    {
        // A fresh dictionary per call means results already returned to callers are not changed by
        // later reads.
        Dictionary<string, List<string>> bulletDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from BulletCfg where  ID = '" + ForEscapeSql(bulletID.ToString()) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        bulletDic.Add(bulletID.ToString(), temp);
        return bulletDic;
    }

    /// <summary>
    /// 执行敌人配表数据
    /// </summary>
    public Dictionary<string, List<string>> ReadEnemyData(string enemyID)
    {
        Dictionary<string, List<string>> enemyDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from EnemyCfg where  ID = '" + ForEscapeSql(enemyID.ToString()) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        enemyDic.Add(enemyID.ToString(), temp);
        return enemyDic;
    }

    /// <summary>
    /// 读取玩家ID数据
    /// </summary>
    public Dictionary<string, List<string>> ReadPlayerData(string playerID)
    {
        Dictionary<string, List<string>> playerDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from PlayerData where  ID = '" + ForEscapeSql(playerID) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        // The key equals the passed playerID, which is how Ctrl.ForPlayerPanel indexes the result.
        playerDic.Add(playerID.ToString(), temp);
        return playerDic;
    }

    /// <summary>
    /// 读取每日任务卡牌
    /// </summary>
    public Dictionary<string, List<string>> ReadDailyTaskCfg(string dailyID, bool isFrist = false)
    {
        //初始化进度
        ForResumeDailyTaskProgress(dailyID, isFrist);

        Dictionary<string, List<string>> dailyDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from DailyTaskCfg where  ID = '" + ForEscapeSql(dailyID) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        dailyDic.Add(dailyID.ToString(), temp);
        return dailyDic;
    }

    public void ForResumeDailyTaskProgress(string dailyID, bool isFrist)
    {//只作第一次的默认进度显示
        // Only a first-time card resets its progress; reloaded cards keep the stored
        // LimitProgress.
        if (!isFrist)
        {
            return;
        }
        // Writes to DailyTaskCfg, the same table ReadDailyTaskCfg reads, so progress lives in that
        // table.
        string stringSql = "update DailyTaskCfg set LimitProgress = '0' where ID = '" + ForEscapeSql(dailyID) + "'";
        SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, stringSql);
    }

    /// <summary>
    /// 签到模型
    /// </summary>
    public Dictionary<string, List<string>> ReadSignCfg(string ID)
    {
        Dictionary<string, List<string>> signDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from SignCfg where  ID = '" + ForEscapeSql(ID) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        signDic.Add(ID.ToString(), temp);
        return signDic;
    }

    /// <summary>
    /// 执行武器限时配表数据查询
    /// </summary>
    public Dictionary<string, List<string>> ReadWeaponLimitCfg(string ID)
    {
        Dictionary<string, List<string>> limitDic = new Dictionary<string, List<string>>();
        string stringsql = "select * from WeaponLimitCfg where  ID = '" + ForEscapeSql(ID) + "'";
        List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringsql);
        // Same shape as the other per-call readers: one WeaponLimitCfg row wrapped under its ID.
        limitDic.Add(ID.ToString(), temp);
        return limitDic;
    }
}
