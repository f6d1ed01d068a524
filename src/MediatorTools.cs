/*
 * Holds values shared across panels and scenes as one plain singleton: level, wave, enemy, bullet,
 * purchase and player data, mostly kept as strings. Writers and readers meet only through these
 * fields, so each value must be set before a reader such as AwardPlayerTools or WinPanel parses
 * it.
 */
using UnityEngine;
public class MediatorTools : ClassInstanceBase<MediatorTools>
{
	public bool isLoadOver = false;

	/// <summary>
	/// WinPanel's continue button sets this to true; its close button does not.
	/// </summary>
	public bool isShowStage = false;

	/// <summary>
	/// Both WinPanel buttons reset this to 0 before loading the Main scene.
	/// </summary>
	public int loadMainIndex;
	public int loadGameIndex;
	//记录游戏模式
	public GameModeEnum gameModeType;

	//记录玩家传进来的布局
	public string ID;
	//记录传过来的名字
	public string  Name;
	//记录传过来的简单描述
	public string  Message;

	//记录传过来的胜利参数
	public string OverTime;
	public string OverHp;
	public string OverNum;
	public string AwardGold;
	public string AwardDiamond;
	/// <summary>
	/// AwardExp, AwardGold and AwardDiamond are passed by WinPanel to AwardPlayerTools, which
	/// parses them with int.Parse, so they must hold whole-number text.
	/// </summary>
	public string AwardExp;


	//记录传过来的胜利参数的进度
	public string OverTimeProgress;
	public string OverHpProgress;
	public string OverNumProgress;

	//记录传过来的攻击狂暴，防御狂暴
	public string EnemyAttackAlpha;
	public string EnemyDefenseAlpha;

	//记录波数
	public string WavesID;
	public string WavesWaitTime;

	//记录怪物的id
	public string EasyEnemyNum;
	public string EasyEnemyID;
	public string NormalEnemyNum;
	public string NormalEnemyID;
	public string HardEnemeyNum;
	public string HardEnemyID;
	public string AttackAlpha;
	public string DefenseAlpha;

	//记录子弹的id与type
	public string bulletID;
	public string bulletType;
	public string bulletName;

	public string Price;
	public string Power;
	public string Level;
	public string Attack;
	public string AttackDefense;

	//记录子弹的信息
	public string bulletMessage;
	//记录路径
	public string EffectPath;
	//记录命中音效
	public string Capasity;
	public string Path;
	public string PicPath;

	public string Mass;
	public string BoomSound;

	//记录无尽模式的id
	public string endLessID;
	public string endLessName;
	public string endLessMessage;

	public string endLessWavesID;
	public string endLessWavesWaitTime;

	//记录购买对象id,type

	public string buyObjID;
	public string buyObjType;
	public string buyObjName;
	public string buyObjPrice;
	//检测购买物体是否满足购买条件
	public bool isCanBuy = false;

	//记录主角id,type
	public string playerID;
	public string playerType;
	public string playerName;
	public string playerHp;
	public string playerDefense;
	public string playerTitle;
	public string playerLevel;
	/// <summary>
	/// playerExp, playerGoldNum and playerDiamondNum must hold whole-number text. AwardPlayerTools
	/// replaces them with the new sums after each award.
	/// </summary>
	public string playerExp;
	public string playerwinRate;
	public string playerKilledEnemyNum;
	public string playerGoldNum;
	public string playerDiamondNum;
	public string playerMessage;


	public string sceneName = "Main";
	//昼夜变换
	public string IsDay = "true";
    
	//储存音效
	public bool soundBool = true;

	//储存背景声音
	public bool bgmBool = true;
}
