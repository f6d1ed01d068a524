using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 请求购买物品 ，在哪里调用这个类，都是默认这个物品已经购买
/// 
/// request执行
/// 1-商店面板界面中 购买物品 （控制下界面表现）
/// 2-背包中 我们的装备面板界面中 购买物品
/// 3-关卡开始游戏界面中 点击开始游戏按钮 显示我们的武器列表
/// 4-资料设置显示界面 角色显示界面中 购买物品
/// 5-我们的武器属性显示界面
/// 
/// 抽象出武器类 游戏物体 实例类（用来单独执行购买 方便按钮调用）
/// </summary>
public class BuyRequestObj : UnityInstanceBase<BuyRequestObj>
{
    private Transform _cardTran;
    // 接受购买物品的ID
    private string _buyObjID;
    // 接受购买物品的类型
    private string _buyObjType;
    // store中拷贝的状态栏
    private GameObject showCardPanel;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 请求购买物品
    /// </summary>
    /// <param name="buyObjID">购买物品的ID</param>
    public void ForBuyAction(string buyObjID, Transform cardTran)
    {
        // The bag panel path is looked up until found, then cached; before the bag is first opened
        // it is null and the bag refresh is skipped (the bag lists HavedWeaponData when it opens).
        if (showCardPanel == null)
            showCardPanel = GameObject.Find("Canvas/PlayerBagPanel(Clone)/BackPanel/ShowCardView/Contents");
        Debug.LogError("我执行购买了" + buyObjID);
        _cardTran = cardTran;
        _buyObjID = buyObjID;
        // The item type is read from MediatorTools, so the caller must set buyObjType before
        // calling this.
        _buyObjType = MediatorTools.Instance.buyObjType;
        // 扣钱，执行购买操作 （扣钱执行更新数据）
        HelpButAction(buyObjID);
        // 刷新商店面板 并刷新背包中的面板 切换状态栏
    }

    private void HelpButAction(string buyObjID)
    {
        // 先判断金币是否足够  不足 提示 
        int _playerGoldNum = int.Parse(MediatorTools.Instance.playerGoldNum);
        // Both gold and price are stored as strings in MediatorTools; int.Parse throws if either
        // is empty or not a number.
        int _buyObjPrice = int.Parse(MediatorTools.Instance.buyObjPrice);
        // Equal gold and price is allowed, leaving a balance of zero.
        if (_playerGoldNum >= _buyObjPrice)
        {
            Debug.LogError("扣钱 执行购买成功 ");
            // isCanBuy is the only result a caller can read; it is set on both paths so a stale
            // value from a previous purchase is never left behind.
            MediatorTools.Instance.isCanBuy = true;
            ForClsAccount(buyObjID , MediatorTools.Instance.buyObjType , _playerGoldNum , _buyObjPrice);
        }
        else
        {
            MediatorTools.Instance.isCanBuy = false;
            Debug.LogError("提示 金钱不足");
        }
    }

    /// <summary>
    /// 扣除购买物品的钱 更改数据
    /// </summary>
    private void ForClsAccount(string buyObjID, string buyObjType , int playerGoldNum , int price)
    {
        // Example: 500 gold buying a 320 item leaves 180.
        int _newGoldNum = playerGoldNum - price;
        // The in-memory balance is updated before the database so the refreshed home panel shows
        // the new amount.
        MediatorTools.Instance.playerGoldNum = _newGoldNum.ToString();

        //1 更改自己的数据库里的玩家金钱数量
        string _sqlMessage = string.Empty;
        // Only the player row with ID 1001 is updated.
        _sqlMessage = @"update PlayerData set GoldNum = '" + _newGoldNum.ToString() + "' where ID = '1001'";
        SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Update, _sqlMessage);
        //2 更改自己的数据库里的HavedWeaponData中要买的武器数据
        _sqlMessage = @"insert into HavedWeaponData values('" + ForEscapeSql(buyObjID) + "','" + ForEscapeSql(buyObjType) + "','" + "0" + "')";
        SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Insert, _sqlMessage);

        // The refresh runs only after both writes, so the bag list query sees the new ownership.
        ForRefresh();
    }

    /// <summary>
    /// 请求刷新各个数据包
    /// </summary>
    private void ForRefresh()
    {
        // 刷新商店状态栏
        RefreshStorePanel();
        // 刷新背包物品
        RefreshPlayerBagPanel();
    }

    private void RefreshStorePanel()
    {
        // 消除
        DeathTools.Instance.ForDeath(_cardTran.gameObject, 0f);
        // 置灰
        _cardTran.GetComponent<Image>().color = Color.grey;
        // Disabling the button stops a second purchase from the same card before it is destroyed.
        _cardTran.Find("ClickBut").GetComponent<Button>().enabled = false;
        _cardTran.Find("ClickBut").GetComponent<Image>().color = Color.grey;
    }

    private void RefreshPlayerBagPanel()
    {
        // 首先更新左上角玩家金钱的数量 冲烟
        HomePanel.Instance.ForUpdatePlayerPanel();
        // 刷新背包个人武器列表 & 不可购买
        if (showCardPanel == null) return;

        // 1 根据武器ID 查询武器信息
        string _sqlMessage = @"select * from WeaponCfg where ID = '" + ForEscapeSql(_buyObjID) + "'";
        // The weapon config rows for the bought ID feed the cloned bag card.
        List<string> _queryData = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select , _sqlMessage);
        // 2 更改状态栏 生成武器列表
        Ctrl.Instance.ForCloneBagStoreWeaponAndCard(_queryData, showCardPanel.transform , "PlayerBagPanel" , "背包");
    }

    /// <summary>
    /// Doubles single quotes so IDs can be placed inside single-quoted SQL literals.
    /// </summary>
    private static string ForEscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
