/*
 * Singleton that builds UI and game objects from database rows. It loads prefabs and sprites
 * through Resources, queries SQLite through SqliteTools or Model, and instantiates level cells,
 * weapon cards, player weapons, daily task cards and sign-in reward icons under the transforms
 * callers pass in. Row columns are read by fixed index, so each method depends on the column order
 * of its table. Player and endless-mode rows are copied into fields on MediatorTools.Instance for
 * other code to read, and the level cell prefabs are released by a coroutine one frame after the
 * level grid is built.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Ctrl : UnityInstanceBase<Ctrl>
{
    /// <summary>
    /// 预设存放
    /// </summary>
    GameObject levelBigCell;

    /// <summary>
    /// Both level cell prefabs are loaded lazily in ForBigLevelCell and set back to null by
    /// HelpDestoryResources, so they are null between builds.
    /// </summary>
    GameObject levelSmallCell;

    GameObject playerCamera;

    /// <summary>
    /// Loaded on first use by ForBagStoreWeapon and kept for later calls;
    /// ForCloneBagStoreWeaponAndCard uses it without loading it.
    /// </summary>
    GameObject weaponCard;

    GameObject dailyCard;

    /// <summary>
    /// The three button sprites are loaded once in ForInitialize and swapped onto card buttons by
    /// HelpBsButShow according to ownership and equipped state.
    /// </summary>
    Sprite dressButSprite;

    Sprite dressOverButSprite;

    Sprite buyButSprite;

    /// <summary>
    /// 读取表的次数
    /// </summary>
    int bigLevelCellNum = 5;

    /// <summary>
    /// Number of small cells built under each big level; it is used as a row index into the list
    /// Model returns for that level.
    /// </summary>
    int smallLevelCellNum = 8;

    public Ctrl()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Loads the button sprites and the daily card prefab as soon as the singleton wakes,
        // before any card is cloned.
        ForInitialize();
    }

    /// <summary>
    /// 首次加载资源
    /// </summary>
    private void ForInitialize()
    {
        dressButSprite = Resources.Load<Sprite>("UI/Buttons/b9_equip");
        buyButSprite = Resources.Load<Sprite>("UI/Buttons/b6_buy");
        dressOverButSprite = Resources.Load<Sprite>("UI/Buttons/b8_equipd");

        dailyCard = Resources.Load<GameObject>("Prefabs/UI/DailyTaskItem/DailyCard");
    }

    /// <summary>
    /// 关卡模式大关卡显示  int bigLevelCellNum = 5
    /// </summary>
    public void ForBigLevelCell(Transform parent)
    {
        // Reloads both prefabs when either is null, which is the case on the first call and after
        // HelpDestoryResources has cleared them.
        if (levelSmallCell == null || levelBigCell == null)
        {
            levelSmallCell = Resources.Load<GameObject>("Prefabs/UI/LevelGameItem/LevelSmallCell");
            levelBigCell = Resources.Load<GameObject>("Prefabs/UI/LevelGameItem/LevelBigCell");
        }

        // Big levels are numbered from 1, matching the first part of the LevelGameCfg IDs; with
        // bigLevelCellNum at 5 this builds cells 1 to 5.
        for (int i = 1; i <= bigLevelCellNum; i++)
        {
            GameObject temp = Instantiate(levelBigCell);
            // SetParent without a second argument keeps the world transform, so the local scale is
            // set explicitly on the next line.
            temp.transform.SetParent(parent);
            temp.transform.localScale = Vector2.one;
            // The loop index is appended to the clone's name, so Instantiate's "(Clone)" suffix is
            // followed by 1, 2 and so on.
            temp.name = temp.name + i;
            // The small cells for level i are built inside this big cell's ShowCellPanel child.
            ForSmallLeveCell(temp.transform.Find("ShowCellPanel"), i);
        }
        // The release runs in a coroutine so it happens a frame after the clones are made.
        StartCoroutine(HelpDestoryResources());
    }

    /// <summary>
    /// 调用这里的话大关卡必然克隆了进去
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="biglevelNum"></param>
    private void ForSmallLeveCell(Transform parent, int biglevelNum)
    {
        // Model returns its shared dictionary holding every big level read so far; only the entry
        // keyed by biglevelNum as text is used here.
        Dictionary<string, List<List<string>>> tempContainer = Model.Instance.ReadLevelGameData(biglevelNum);
        // smallLevelCellNum (8) must not exceed the rows Model reads per big level (its length,
        // also 8), or the row index goes out of range.
        for (int i = 0; i < smallLevelCellNum; i++)
        {
            GameObject everySmallCell = Instantiate(levelSmallCell, parent);
            everySmallCell.transform.localScale = Vector2.one;
            // Column 0 of row i is appended to the clone's name, and the whole row is then handed
            // to the cell's LevelSmallCell component.
            everySmallCell.name = everySmallCell.name + tempContainer[biglevelNum.ToString()][i][0];
            everySmallCell.GetComponent<LevelSmallCell>().GetMyValue(tempContainer[biglevelNum.ToString()][i]);
        }
    }

    IEnumerator HelpDestoryResources()
    {
        // yield return null resumes on the next frame, after the clones made in ForBigLevelCell
        // are in the scene.
        yield return null;
        // Clearing both fields makes the next ForBigLevelCell reload them, and lets
        // UnloadUnusedAssets release the prefabs when nothing else references them.
        levelSmallCell = null;
        levelBigCell = null;

        //Resources资源卸载
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    #region 武器卡牌的克隆
    /// <summary>
    /// Fills a bag or store panel with weapon cards. PlayerBagPanel lists IDs from HavedWeaponData,
    /// StorePanel lists every ID in WeaponCfg, and any other name only logs. Each ID then costs one
    /// more query for its full WeaponCfg row, which is passed on to ForCloneBagStoreWeaponAndCard.
    /// </summary>
    public void ForBagStoreWeapon(Transform showCardPanel, string panelName)
    {
        if (weaponCard == null)
        {
            weaponCard = Resources.Load<GameObject>("Prefabs/GameObject/Weapon/WeaponCard/WeaponCard");
        }

        if (panelName == "PlayerBagPanel")
        {
            string stringSql = "select ID from HavedWeaponData ";
            // Each string in the returned list is used as one weapon ID in the next query.
            List<string> temp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
            foreach (string showItem in temp)
            {
                string stringSql2 = "select * from WeaponCfg where ID = '" + Model.ForEscapeSql(showItem) + "'";
                List<string> sqlTemp2 = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql2);
                ForCloneBagStoreWeaponAndCard(sqlTemp2, showCardPanel, panelName, "背包");
            }
        }
        else if (panelName == "StorePanel")
        {
            //自动获取数据库的相应的ID,并创建销毁实例=？克隆实现显示 
            Debug.LogError("执行商城克隆");
            string stringSql = "select ID from WeaponCfg";
            List<string> getTable = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
            foreach (string showItem in getTable)
            {
                string stringSql2 = "select * from WeaponCfg where ID = '" + Model.ForEscapeSql(showItem) + "'";
                List<string> sqlTemp2 = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql2);
                ForCloneBagStoreWeaponAndCard(sqlTemp2, showCardPanel, panelName, "商城");
            }
        }
        else
        {
            Debug.LogError("无对应要放入的Panel,对不起");
        }
    }

    //用克隆复用的模式去替代了反射装配
    public void ForCloneBagStoreWeaponAndCard(List<string> sqlCheck, Transform showCardPanel, string panelName, string whichBag)
    {
        //商城界面和背包界面的克隆实现
        if (whichBag == "背包")
        {
            // In the bag, cards are sorted into one of four content children by the type in column
            // 1; an unknown type logs an error and the card goes directly under the transform that
            // was passed in.
            switch (sqlCheck[1])
            {
                case "BaseWeapon":
                    showCardPanel = showCardPanel.Find("PistolContent");
                    break;

                case "MainWeapon":
                    showCardPanel = showCardPanel.Find("MainContent");
                    break;

                case "RocketWeapon":
                    showCardPanel = showCardPanel.Find("RocketContent");
                    break;

                case "HeavyWeapon":
                    showCardPanel = showCardPanel.Find("HeavyContent");
                    break;

                default:
                    Debug.LogError("不可以走这里");
                    break;
            }
        }
        else if (whichBag == "商城")
        {
            // The store puts every card in a single WeaponContent child regardless of type.
            showCardPanel = showCardPanel.Find("WeaponContent");
        }
        else
        {
            Debug.LogError("这里不可以走");
        }

        // weaponCard must already be loaded, which ForBagStoreWeapon does before calling here.
        GameObject cardGo = Instantiate(weaponCard, showCardPanel);
        cardGo.transform.localPosition = new Vector3(0, 0, -50);
        cardGo.transform.localScale = Vector3.one;
        //进行卡牌属性赋值
        cardGo.GetComponent<WeaponCard>().ID = sqlCheck[0];
        cardGo.GetComponent<WeaponCard>().Type = sqlCheck[1];
        cardGo.GetComponent<WeaponCard>().Name = sqlCheck[2];
        cardGo.GetComponent<WeaponCard>().Price = sqlCheck[3];
        cardGo.GetComponent<WeaponCard>().Level = sqlCheck[4];
        cardGo.GetComponent<WeaponCard>().Force = sqlCheck[5];
        cardGo.GetComponent<WeaponCard>().Attack = sqlCheck[6];
        cardGo.GetComponent<WeaponCard>().AttackDefense = sqlCheck[7];
        cardGo.GetComponent<WeaponCard>().AttackTimer = sqlCheck[8];
        // Columns 9 to 11 are not copied; column 13 is read later by ForClonePlayerWeapon as the
        // prefab name.
        cardGo.GetComponent<WeaponCard>().Capacity = sqlCheck[12];
        HelpBsButShow(cardGo, panelName, sqlCheck);
    }

    /// <summary>
    /// Sets the card's mode and button look. In the bag, the IsDress value from HavedWeaponData
    /// picks the equip or equipped sprite; in the store, the buy sprite is shown and the same
    /// lookup tells whether the weapon is already owned.
    /// </summary>
    private void HelpBsButShow(GameObject cardGo, string panelName, List<string> sqlCheck)
    {
        if (panelName == "PlayerBagPanel")
        {
            cardGo.GetComponent<WeaponCard>()._cardType = CardType.Bag;
            string stringSql = "select IsDress from HavedWeaponData where ID = '" + Model.ForEscapeSql(sqlCheck[0]) + "'";
            List<string> sqlTemp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
            // Each returned value also sets IsDress, so if several rows come back the last one
            // wins.
            foreach (string showItem in sqlTemp)
            {
                if (showItem == "0")
                {
                    // GetComponentInChildren with true also finds an inactive button, so the
                    // sprite is set even while the button is hidden.
                    cardGo.GetComponentInChildren<Button>(true).gameObject.GetComponent<Image>().sprite = dressButSprite;
                }
                else if (showItem == "1")
                {
                    cardGo.GetComponentInChildren<Button>(true).gameObject.GetComponent<Image>().sprite = dressOverButSprite;
                }
                else
                {
                    // Any value other than 0 or 1 keeps the prefab's sprite but is still stored in
                    // IsDress below.
                    Debug.LogError("数据库里面这个值，必须给0或者1");
                }

                cardGo.GetComponent<WeaponCard>().IsDress = showItem;
            }
        }
        else if (panelName == "StorePanel")
        {
            cardGo.GetComponent<WeaponCard>()._cardType = CardType.Store;

            cardGo.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = buyButSprite;//更改图标
            string stringSql = "select IsDress from HavedWeaponData where ID = '" + Model.ForEscapeSql(sqlCheck[0]) + "'";
            List<string> sqlTemp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
            //判断是否拥有对应的武器
            foreach (string showItem in sqlTemp)
            {
                // A non-null IsDress value means the player already owns this weapon; Destroy
                // removes the card at the end of the frame.
                if (showItem != null)
                {
                    Destroy(cardGo);
                    cardGo.GetComponent<Image>().color = Color.grey;
                    cardGo.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().color = Color.grey;
                    cardGo.GetComponentInChildren<Button>().enabled = false;
                }
            }
        }
        else
        {
            Debug.LogError("对不起,无此对应的Panel信息");
        }
    }

    /// <summary>
    /// Spawns every equipped weapon, those with IsDress '1', as a child of the player camera. The
    /// camera is found once by the path Player/MainCamera and cached.
    /// </summary>
    public void ForDressWeapon()
    {
        if (playerCamera == null)
        {
            playerCamera = GameObject.Find("Player/MainCamera");
        }
        string stringSql = "select ID from HavedWeaponData where IsDress = '1'";
        List<string> sqlTemp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
        foreach (string showItem in sqlTemp)
        {
            string stringSql2 = "select * from WeaponCfg where ID = '" + Model.ForEscapeSql(showItem) + "'";
            List<string> sqlTemp2 = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql2);
            ForClonePlayerWeapon(sqlTemp2);
        }
    }

    private void ForClonePlayerWeapon(List<string> sqlCheck)
    {
        // Column 13 of the WeaponCfg row names the prefab under
        // Prefabs/GameObject/Weapon/PlayerWeapon.
        GameObject weapon = Resources.Load<GameObject>("Prefabs/GameObject/Weapon/PlayerWeapon/" + sqlCheck[13]);
        Vector3 cameraPos = playerCamera.transform.localPosition;
        GameObject weaponGo = Instantiate(weapon, playerCamera.transform);
        //赋予武器ID
        weaponGo.GetComponent<WeaponBase>().cloneID = sqlCheck[0];
        weaponGo.transform.localScale = Vector3.one;
        // The weapon starts 3 units to the right in the camera's local space and slides to local x
        // 0 over 0.5 s.
        weaponGo.transform.localPosition = new Vector3(3f, 0f, 0f);
        weaponGo.transform.DOLocalMoveX(0, 0.5f);
    }

    /// <summary>
    /// 临时测试用用户表D
    /// </summary>
    public void ForDressTest()
    {
        Debug.LogError("我执行了 查询已经拥有的方法");
        // Only logs the IsDress values of owned BaseWeapon rows; nothing is changed or returned.
        string stringSql = "select IsDress from HavedWeaponData where Type = 'BaseWeapon'";
        List<string> sqlTemp = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, stringSql);
        foreach (string showItem in sqlTemp)
        {
            Debug.Log(showItem);
        }
    }

    #endregion 武器卡牌的克隆

    /// <summary>
    /// 用户信息克隆
    /// </summary>
    public void ForPlayerPanel(Transform tran, string playerID)
    {
        // Reads the player's row, copies columns 0 to 12 by index into MediatorTools, then shows
        // gold and name on the panel under tran; the row therefore needs at least 13 columns.
        Dictionary<string, List<string>> allSqlplayer = Model.Instance.ReadPlayerData(playerID);

        MediatorTools.Instance.playerID = allSqlplayer[playerID][0];
        MediatorTools.Instance.playerType = allSqlplayer[playerID][1];
        MediatorTools.Instance.playerName = allSqlplayer[playerID][2];
        MediatorTools.Instance.playerHp = allSqlplayer[playerID][3];
        MediatorTools.Instance.playerDefense = allSqlplayer[playerID][4];
        MediatorTools.Instance.playerTitle = allSqlplayer[playerID][5];
        MediatorTools.Instance.playerLevel = allSqlplayer[playerID][6];
        MediatorTools.Instance.playerExp = allSqlplayer[playerID][7];
        MediatorTools.Instance.playerwinRate = allSqlplayer[playerID][8];
        MediatorTools.Instance.playerKilledEnemyNum = allSqlplayer[playerID][9];
        MediatorTools.Instance.playerGoldNum = allSqlplayer[playerID][10];
        MediatorTools.Instance.playerDiamondNum = allSqlplayer[playerID][11];
        MediatorTools.Instance.playerMessage = allSqlplayer[playerID][12];

        //显示金币
        tran.Find("PlayerPanelBut/BackImage/GoldNumText").GetComponent<Text>().text = MediatorTools.Instance.playerGoldNum;//显示金币
        //设置名字
        tran.Find("PlayerPanelBut/BackImage/PlayerNameText").GetComponent<Text>().text = MediatorTools.Instance.playerName;
    }

    /// <summary>
    /// 无尽关卡信息读取
    /// </summary>
    /// <param name="endLessID"></param>
    public void ForEndLessGame(string endLessID)
    {
        // Columns 0 to 10 of the endless row are copied into MediatorTools, and the game mode is
        // set to EndLessGame after them.
        Dictionary<string, List<string>> endLesstemp = Model.Instance.ReadEndLessGameData(endLessID);
        MediatorTools.Instance.ID = endLesstemp[endLessID][0];
        MediatorTools.Instance.Name = endLesstemp[endLessID][1];
        MediatorTools.Instance.Message = endLesstemp[endLessID][2];
        MediatorTools.Instance.AwardGold = endLesstemp[endLessID][3];
        MediatorTools.Instance.AwardDiamond = endLesstemp[endLessID][4];
        MediatorTools.Instance.AwardExp = endLesstemp[endLessID][5];
        MediatorTools.Instance.EnemyAttackAlpha = endLesstemp[endLessID][6];
        MediatorTools.Instance.EnemyDefenseAlpha = endLesstemp[endLessID][7];
        MediatorTools.Instance.WavesID = endLesstemp[endLessID][8];
        MediatorTools.Instance.WavesWaitTime = endLesstemp[endLessID][9];
        MediatorTools.Instance.IsDay = endLesstemp[endLessID][10];
        MediatorTools.Instance.gameModeType = GameModeEnum.EndLessGame;
    }

    /// <summary>
    /// 每日任务克隆
    /// </summary>
    /// <param name="dailyID"></param>
    /// <param name="tran"></param>
    public void ForCloneDailyTaskCard(string dailyID, Transform tran, bool isFrist)
    {
        // Uses the dailyCard prefab loaded in Awake and passes only the task ID and the isFrist
        // flag to the DailyCard component.
        GameObject temp = Instantiate(dailyCard, tran);
        temp.transform.localScale = Vector3.one;
        temp.GetComponent<DailyCard>().ID = dailyID;
        temp.GetComponent<DailyCard>().isFrist = isFrist;
    }

    /// <summary>
    /// 签到奖励克隆
    /// </summary>
    public void ForCloneSignAward(string signID, Transform tran)
    {
        // Columns 1, 2 and 3 of the SignCfg row are paired with the exp, gold and gems icons in
        // that order; each amount goes through HelpSignClone, which skips zeros.
        GameObject signAward = Resources.Load<GameObject>("Prefabs/UI/SignAwardItem/SignAwardItem");
        Dictionary<string, List<string>> signAwardTemp = Model.Instance.ReadSignCfg(signID);

        string expAward = signAwardTemp[signID][1];
        HelpSignClone(tran, signAward, expAward, "i3_exp");

        string goldAward = signAwardTemp[signID][2];
        HelpSignClone(tran, signAward, goldAward, "i1_gold");

        string diamondsAward = signAwardTemp[signID][3];
        HelpSignClone(tran, signAward, diamondsAward, "i2_gems");
    }

    /// <summary>
    /// 进行签到奖励克隆
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="cloneItem"></param>
    /// <param name="Award"></param>
    private void HelpSignClone(Transform tran, GameObject cloneItem, string Award, string spriteID)
    {
        // An amount of exactly "0" creates no item; any other value is shown as x followed by the
        // value, so 50 becomes x50.
        if (Award != "0")
        {
            GameObject temp = Instantiate(cloneItem, tran);
            temp.transform.localScale = Vector3.one;
            // The icon is loaded from UI/icons by the sprite ID passed in, such as i1_gold for the
            // gold amount.
            temp.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/icons/" + spriteID);
            temp.transform.Find("Text").GetComponent<Text>().text = "x" + Award;
        }
    }
}
