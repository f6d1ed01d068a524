/*
 * Loads one player's record from the data model one frame after Awake and stores each column as a
 * string field. It then parses the hit points into playerHp and a second copy in helpPlayerHp.
 * Awake always requests record "1001" unless a subclass overrides it. _Hp and _Defense reparse
 * their strings on every read, so they throw until the record has loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 人物的基类
/// </summary>

public class PlayerBase : MonoBehaviour 
{
    public string ID;
    public string Type;
    public string Name;
    public string Hp;
    public string Defense;
    public string Title;
    public string Level;
    public string Exp;
    public string WinRate;
    public string KilledEnemyNum;
    public string GoldNum;
    public string DiamondNum;
    public string Message;

    public float playerHp;
    public float helpPlayerHp;

    protected float _Hp
    {
        get
        {
            return float.Parse(Hp);
        }
    }
    protected float _Defense
    {
        get
        {
            return float.Parse(Defense);
        }
    }

    protected virtual void Awake()
    {
        StartCoroutine(ForReadMySqlite("1001"));
    }

    protected virtual IEnumerator ForReadMySqlite(string playerID)
    {
        // Yielding once defers the model read until after the first frame's updates, instead of
        // running it inside Awake.
        yield return null;
        // Columns are taken by fixed position 0 to 12, so the record list needs at least 13
        // entries in this order, and a missing key throws KeyNotFoundException.
        Dictionary<string, List<string>> playerDic = Model.Instance.ReadPlayerData(playerID);
        ID = playerDic[playerID][0];
        Type = playerDic[playerID][1];
        Name = playerDic[playerID][2];
        Hp = playerDic[playerID][3];
        Defense = playerDic[playerID][4];
        Title = playerDic[playerID][5];
        Level = playerDic[playerID][6];
        Exp = playerDic[playerID][7];
        WinRate = playerDic[playerID][8];
        KilledEnemyNum = playerDic[playerID][9];
        GoldNum = playerDic[playerID][10];
        DiamondNum = playerDic[playerID][11];
        Message = playerDic[playerID][12];

        playerHp = float.Parse(Hp);
        // helpPlayerHp keeps a second copy of the starting hit points beside playerHp.
        helpPlayerHp = playerHp;

    }

}
