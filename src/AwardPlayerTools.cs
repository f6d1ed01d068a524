/*
 * Adds experience, gold and diamond amounts to the player's cached totals in MediatorTools and
 * writes the new totals to the PlayerData row with ID 1001.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardPlayerTools : UnityInstanceBase<AwardPlayerTools>
{

    protected override void Awake()
    {
        base.Awake();
    }

    //奖励玩家
    public void ForAwardPlayerSqlite(string expNum,string goldNum,string diamondNum)
    {

        string useString = string.Empty;

        // int.Parse throws on text that is not a whole number. All six values are parsed before
        // anything is assigned, so a bad value changes neither the cache nor the database.
        var playerExpInt = int.Parse (MediatorTools.Instance.playerExp);
        var playerGoldNumInt = int.Parse (MediatorTools.Instance.playerGoldNum);
        var playerDiamondNum = int.Parse (MediatorTools.Instance.playerDiamondNum);

        // For example, a cached Exp of "120" and an expNum of "30" give "150".
        string playerExpChange = (playerExpInt + int.Parse(expNum)).ToString();
        string playerGoldNumChange = (playerGoldNumInt + int.Parse(goldNum)).ToString();
        string playerDiamondNumChange =(playerDiamondNum + int.Parse(diamondNum)).ToString();

        Debug.LogError ("奖励后的主角经验-金币-钻石：" + playerExpChange+ "--" +playerGoldNumChange+"--"+playerDiamondNumChange);

        useString = "update PlayerData set Exp = \'" + playerExpChange + "\'"
        + " ,GoldNum = \'" +playerGoldNumChange+"\'"
        +  " ,DiamondNum = \'" +playerDiamondNumChange+"\'"
        + " where ID = \'1001\'";

        // The cache is overwritten with the sums, so the next award adds on top of these totals
        // rather than rereading the database.
        MediatorTools.Instance.playerExp = playerExpChange;
        MediatorTools.Instance.playerGoldNum = playerGoldNumChange;
        MediatorTools.Instance.playerDiamondNum = playerDiamondNumChange;

        SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);
    }




}
