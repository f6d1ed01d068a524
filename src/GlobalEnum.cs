#region 卡牌 种类界定(颜色编号)
/// <summary>
/// Values count from 0 in declaration order, as the trailing numbers note. Inserting a member
/// shifts every later value.
/// </summary>
public enum ColorType
{
    Pink=0, //0 
    Blue,   //1
    Yellow, //2 
    Red,    //3
    Green,  //4
    White,  //5 
    Purple,  //6
    Black,  //7
}

#endregion


#region 怪物 种族

//怪物种类0-15（普通，高级）
public enum EnemyEnum
{
    /// <summary>
    /// 0-7 are the normal kinds and 8-15 their Max forms in the same order, so a Max value equals
    /// its normal value plus 8.
    /// </summary>
    PearEnemy,//0
    DragonFruitEnemy,//1
    WatermelonEnemy,//2
    CocoEnemy,//3
    PineAppleEnemy,//4
    TomatoEnemy,//5
    CherryEnemy,//6
    BananaEnemy,//7
    MaxPearEnemy,//8
    MaxDragonFruitEnemy,//9
    MaxWatermelonEnemy,//10
    MaxCocoEnemy,//11
    MaxPineAppleEnemy,//12
    MaxTomatoEnemy,//13
    MaxCherryEnemy,//14
    MaxBananaEnemy,//15
}
#endregion

#region 补给箱子种类

public enum SupplyBoxEnum
{
    SupplyBulletBox,//补充箱子（多一发子弹）
    SupplyHpBox,//补充血瓶（多回复50点体力）
    SupplyKilledAllBox,//补充剑气（一键杀死屏幕上基础槽等级以下的怪物）
}

#endregion

#region 游戏模式

#endregion

#region 打怪物库

public enum GameObj
{
    WeaponObj,//武器库里面的枪
    OtherObj,//敌军库里面的全部怪物
}

#endregion

#region SDK 类型
public enum SDKType
{
    None=0,
    Advert,//广告类
    Pay,//支付类
    LoadingOver,//加载完成
    AwardOver,//广告类返回

    Banner,//跳转类广告
}
#endregion

#region 界面类型
/// <summary>
/// None is 0 and is the default panelType in DoAction.SDKAction.
/// </summary>
public enum PanelType
{
    None,

    AllPanel,//所有面板
    HomePanel,//主面板
    PlayerPanel,//玩家信息页面
    PlayerBagPanel, //背包界面
    StorePanel,//商城界面
    FriePanel,//好友界面
    WinPanel,//胜利界面
    LosePanel,//失败界面
    RankingPanel,//排行榜面板
    SignPanel,//每日签到面板
    DailyTaskPanel,//每日任务面板
    LevelPanel,//关卡面板
    SaberPanel,//随机剑法面板
    BuyPanel,//购买物品面板

    PausePanel,//暂停界面
    CloseGamePanel,//关闭游戏

}
#endregion

#region 数据库操作

/// <summary>
/// In SqliteTools only Select, Insert and Update run SQL. Create and Delete just close the
/// connection.
/// </summary>
public enum SqliteEnum
{
    Create,//创建数据库
    Select,//查询内部数据
    Insert,//增加数据
    Update,//修改数据
    Delete,//删除数据
}
#endregion

#region 奖励或消耗类型

public enum AwardType
{
    None,//无奖励
    Gold,//能量
    SNH,//钻石
}

#endregion


#region 第三方SDK 行为
/// <summary>
/// DoAction sends Init as 6, MaskSDK as 10, Advert as 1 and Banner as 3. Video and Pay send
/// nothing.
/// </summary>
public enum SDKActionType
{
    Init,//请求区分
    MaskSDK,//提审请求
    Advert,//广告调用类型
    Banner,//Banner调用类型
    Video,//视频调用类型
    Pay,//支付调用类型
}

#endregion

#region Java 方法编号
/// <summary>
/// These values are the FucID numbers exchanged with Android. IsMaskSDK is pinned to 10, so 8 and 9
/// are unused.
/// </summary>
public enum FucIDType
{
    None,//空

    //调用激励广告 isCanWatch=1
    IsCanWatch,
    //调用激励结束 isWatchOver=2
    IsWatchOver,

    //调用banner广告 IsOpenBanner=3
    IsOpenBanner,

    //调用充值金额 IsCanPay=4
    IsCanPay,
    //充值结束 IsPayOver=5
    IsPayOver,

    //初始化结束 LoadingOver=6
    LoadingOver,

    //广告奖励发放 IsGiveOver=7
    IsGiveOver,

    

    //审核类 IsMaskSDK=10
    IsMaskSDK=10,

    
}

#endregion

#region 卡牌本身的类型
public enum CardType
{
    Bag,//卡牌放置是在玩家的背包面板中不可点击
    Store,//卡牌放置是在玩家的商城面板中可点击
}
#endregion

#region 敌人可能的行为

public enum EnemyState//有限状态机
{
    Idle,//站立着
    Summon,//召唤
    Rote,//旋转
    Run,//跑
    Attack,//攻击
    BeHurt,//受伤
    Death,//死亡
}
#endregion

#region 播放音乐类型

public enum MusicType
{
    Award,//奖励音效
    
}
#endregion

#region 状态机器
//状态机中的每个状态id
public enum StateID
{
    /// <summary>
    /// Being first, NullStateID is the default value of a StateID field.
    /// </summary>
    NullStateID,//没有能走的状态就位空，不进行跳转可自行过渡（默认状态）
    Patrol,//巡逻
    Chase,//追击
    Move,//移动（默认状态）
    BeHurt,//受伤 
    Attack,//攻击
    Death,//死亡 
}

//各个状态机之间转化需要的条件，并不具体代表转化状态
public enum Transition
{
    /// <summary>
    /// Being first, NullTransition is the default value of a Transition field.
    /// </summary>
    NullTransition,//没有改变的状态（默认状态）
    LostPlayer,//刚执行了Move后，发现玩家就是需要的状态转换行为（生命属性为某值等等，自定义）
    SeePlayer,//
    Birth,//出生状态（默认状态）
    BeHurt,//受伤 
    PosOk,//位置正确的条件满足（子弹数数字框，都有着相同的敌人种族）
}

#endregion

#region 武器种类

public enum WeaponEnum//子弹的种类
{
    NullWeapon,//空武器
    BaseWeapon,//Default.(可发射小黄子弹)
    MainWeapon,//基础子弹
    RocketWeapon,//火箭弹(可大范围消灭怪物)
    HeavyWeapon,//重炮
}

#endregion
