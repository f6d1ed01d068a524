using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine;
using System.Data;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One connection is opened at the start of each call and closed inside ForAllSqlAction, or after a
/// failed statement, so nothing stays open between calls.
/// </summary>
public class SqliteTools : UnityInstanceBase<SqliteTools>
{
    //数据读取器
    private List<string> readerList;
    //只抽取string数据
    private int selectNum;
    //数据库连接定义
    private SqliteConnection connection;
    //命令容器
    private SqliteCommand cmd;
    //创建文件路径
    private string path;
    //判断平台
    private bool platformBool;

    /// <summary>
    /// The connection is built here. Any query made before this Awake runs finds it null.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        //创建读取路径
        ChosePlatform();
    }

    /// <summary>
    /// 执行方法
    /// </summary>
    /// <param name="sqliteEnum">sql命令枚举</param>
    /// <param name="sqlText">sql命令语句</param>
    /// <returns>抽取数据的情况返回List集合数据</returns>
    public List<string> ForExecutePlayerMessage(SqliteEnum sqliteEnum, string sqlText)
    {
        //进行连接
        connection.Open();
        //创建命令
        cmd = connection.CreateCommand();
        //进行功能区分 操作
        try
        {
            return ForAllSqlAction(sqliteEnum, sqlText);
        }
        catch
        {
            // A failed statement skips the closing in ForAllSqlAction; closed here, the next call
            // can open the connection again.
            ForDisposeAndClose();
            throw;
        }
    }

    /// <summary>
    /// Only Select, Insert and Update run sqlText. Create and Delete just close the connection.
    /// Only Select returns a list; everything else returns null.
    /// </summary>
    private List<string> ForAllSqlAction(SqliteEnum sqliteEnum, string sqlText)
    {
        switch (sqliteEnum)
        {
            case SqliteEnum.Create:
                ForDisposeAndClose();
                break;
            case SqliteEnum.Select:
                //数据读取器创建
                readerList = null;
                readerList = new List<string>();
                //连接命令数据
                cmd.CommandText = sqlText;
                //创建数据读取器
                SqliteDataReader sqliteDataReader = cmd.ExecuteReader();
                //筛选数据
                while (sqliteDataReader.Read())
                {
                    // All rows are flattened into one list, FieldCount strings per row in column
                    // order. Two rows of five columns give ten entries.
                    for (selectNum = 0; selectNum < sqliteDataReader.FieldCount; selectNum++)
                    {
                        readerList.Add(sqliteDataReader.GetValue(selectNum).ToString());
                    }
                }
                //关闭数据读取
                sqliteDataReader.Close();
                sqliteDataReader = null;

                //关闭数据库连接
                ForDisposeAndClose();
                // Each Select builds a new list, so a list returned earlier does not change.
                return readerList;

            case SqliteEnum.Insert:
                cmd.CommandText = sqlText;
                cmd.ExecuteNonQuery();
                ForDisposeAndClose();
                break;
            case SqliteEnum.Update:
                cmd.CommandText = sqlText;
                cmd.ExecuteNonQuery();
                ForDisposeAndClose();
                break;
            case SqliteEnum.Delete:
                ForDisposeAndClose();
                break;
            default:
                Debug.LogError("无对应sql操作");
                break;
        }
        return null;
    }

    /// <summary>
    /// 数据库命令关闭与数据库关闭
    /// </summary>
    private void ForDisposeAndClose()
    {
        cmd.Dispose();
        connection.Close();
    }

    /// <summary>
    /// 选择平台
    /// </summary>
    private void ChosePlatform()
    {
        // The database is copied out of the package on Android; elsewhere it is read in place.
        if (Application.platform == RuntimePlatform.Android)
            ForSqliteAndroid();
        else
            ForSqliteUnity();
    }

    /// <summary>
    /// 依据不同平台改变数据库路径-PC
    /// </summary>
    private void ForSqliteUnity()
    {
        connection = null;
        Debug.LogWarning("我走PC端数据库了");
        path = "data source=" + Application.streamingAssetsPath + "/PlayerDataBase.sqlite";
        connection = new SqliteConnection(path);
    }

    /// <summary>
    /// 安卓端执行
    /// </summary>
    private void ForSqliteAndroid()
    {
        connection = null;
        Debug.LogWarning("我走Android端数据库了");
        //游戏路径
        string dbPath = Application.persistentDataPath + "/PlayerDataBase.sqlite";

        //加载路径
        string loadPath = "jar:file://" + Application.dataPath + "!/assets/PlayerDataBase.sqlite";
        if (!File.Exists(dbPath))
        {
            WWW www = new WWW(loadPath);
            // This busy-waits on the main thread, so the file exists before the connection below
            // is created.
            while (!www.isDone) { }
            File.WriteAllBytes(dbPath, www.bytes);
        }
        //创建地址
        path = "URI = file:" + dbPath;

        connection = new SqliteConnection(path);
    }
}
