/*
 * Shows one level cell in a level-select grid and fills the shared detail panel when the cell is
 * selected. The level's settings are kept as strings, for example as GetMyValue sets them from one
 * row, and must be filled before Start, because Start parses ID. ShowItem draws the cell's number,
 * picture, stars and lock. It also runs again whenever either PassEvent fires. Selecting a cell
 * with ForButClick moves the Pressing marker onto it, writes its goals and rewards into the
 * right-hand panel, and copies its values into MediatorTools with the LevelGame mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class LevelSmallCell : UnityInstanceBase<LevelSmallCell> {

	/// <summary>
	/// ID has the form "big-small", such as "3-7". The progress and pass flags are compared with
	/// the strings "0" and "1".
	/// </summary>
	public string ID;
	public string Name;
	public string Message;
	public string OverTime;
	public string OverHp;
	public string OverNum;
	public string AwardGold;
	public string AwardDiamond;
	public string AwardExp;
	public string EnemyAttackAlpha;
	public string EnemyDefenseAlpha;
	public string OverTimeProgress;
	public string OverHpProgress;
	public string OverNumProgress;
	public string PicID;
	public string IsPass;
	public string WavesID;
	public string WavesWaitTime;
    public string IsDay;

	private Text itemNum;
	private Image itemImage;
	private Image itemStar01;
	private Image itemStar02;
	private Image itemStar03;
	private GameObject itemLock;
	/// <summary>
	/// Recounted from zero on each ShowStar, so it ends in the range 0 to 3.
	/// </summary>
	private int StarNum = 0;

	
	private Text levelName;
	

	private Text overTimeText;
	private Image overTimeRight;

	private Text overHpText;
	private Image overHpRight;

	private Text overNumText;
	private Image overNumRight;

	private Text awardExpText;
	private Text awardGoldText;
	private Text awardDiamondText;
	protected override void Awake()
	{
		base.Awake();
		Initialize();
	}
	void Initialize()
	{
		// Each named child must exist, or GetComponent on the null result of Find throws.
		itemNum = transform.Find("ItemNum").GetComponent<Text>();
		itemImage = transform.Find("ItemImage").GetComponent<Image>();
		itemStar01 = transform.Find("ItemStar01").GetComponent<Image>();
		itemStar02 = transform.Find("ItemStar02").GetComponent<Image>();
		itemStar03 = transform.Find("ItemStar03").GetComponent<Image>();
		itemLock = transform.Find("ItemLockBack").gameObject;

		// Six parents up is the panel root that holds RightBack. Every cell resolves the same
		// texts and images, so whichever cell was selected last decides what the panel shows.
		levelName = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/LevelName").GetComponent<Text>();

		overTimeText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell01/LevelOverText").GetComponent<Text>();
		overTimeRight = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell01/IsOverImage").GetComponent<Image>();

		overHpText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell02/LevelOverText").GetComponent<Text>();
		overHpRight = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell02/IsOverImage").GetComponent<Image>();

		overNumText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell03/LevelOverText").GetComponent<Text>();
		overNumRight = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightCell03/IsOverImage").GetComponent<Image>();

		awardExpText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightAwardCell01/ExpText").GetComponent<Text>();
		awardGoldText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightAwardCell02/GoldText").GetComponent<Text>();
		awardDiamondText = transform.parent.parent.parent.parent.parent.parent.Find("RightBack/RightAwardCell03/DiamondText").GetComponent<Text>();
	}
	void Start()
	{
		// Redraws this cell whenever either object reports a pass.
		LevelStarOverTest.Instance.PassEvent += new LevelStarOverTest.LevelPass(ShowItem);
		LevelIsPassOverTest.Instance.PassEvent += new LevelIsPassOverTest.LevelPass(ShowItem);
		ShowItem();

		//执行一起点击1-1的效果

		if(ID == "1-1")
		{
			// Level 1-1 is always unlocked. While it is still unpassed it is selected at once, so
			// the panel opens on it.
			itemLock.SetActive(false);
			if(IsPass == "0")
			{
				ForButClick();
			}
		}
	}

	void NextItemLock(int bigLevelNum,int smallLevelNum)
	{
		// A passed cell shows itself unlocked and opens the next level, except for 5-8, which has
		// no next level.
		if(IsPass == "1")
		{
			itemLock.SetActive(false);
			if(ID != "5-8")
			{
				ForLockShow(bigLevelNum,smallLevelNum);
			}
		}
	}

	//无获取需显示参数，执行显示
    void ShowItem()
	{
		itemNum.text = ID;
		itemImage.sprite = Resources.Load<Sprite>("UI/Images/target/"+PicID);
		// For "3-7" this gives big level 3 and small level 7. An ID without a numeric part on both
		// sides of '-' makes int.Parse or the index throw.
		string[] temp = ID.Split('-');
		ShowStar(int.Parse(temp[0]),int.Parse(temp[1]));
		NextItemLock(int.Parse(temp[0]),int.Parse(temp[1]));
	}
	void ShowStar(int bigLevelNum,int smallLevelNum)
	{
		string emptyStar = "i3_star";
		string fullStar = "i4_star";

		// Each of the three goals flagged "1" adds one filled star, filled from the left. For
		// example, "1","0","1" gives 2 stars and the pattern full, full, empty.
		StarNum = 0;

		if(OverTimeProgress == "1")
		{
			StarNum += 1;
		}

		if(OverHpProgress == "1")
		{
			StarNum += 1;
		}

		if(OverNumProgress == "1")
		{
			StarNum += 1;
		}

		switch (StarNum) {
		case 0:
			HelpStarShow(emptyStar,emptyStar,emptyStar);
			break;
		case 1:
			HelpStarShow(fullStar,emptyStar,emptyStar);
			break;
		case 2:
			HelpStarShow(fullStar,fullStar,emptyStar);
			break;
		case 3:
			HelpStarShow(fullStar,fullStar,fullStar);
			break;
		default:
			break;
		}

		// For a passed level this unlocks and selects the next cell. NextItemLock makes the same
		// call.
		ForLockShow(bigLevelNum,smallLevelNum);
	}
	void HelpStarShow(string star01,string star02,string star03)
	{
		itemStar01.sprite = Resources.Load<Sprite>("UI/Images/"+star01);
		itemStar02.sprite = Resources.Load<Sprite>("UI/Images/"+star02);
		itemStar03.sprite = Resources.Load<Sprite>("UI/Images/"+star03);
	}
	void ForLockShow(int bigNum,int smallNum)
	{
		// Unpassed levels unlock nothing.
		if(IsPass == "0")
		{
			return;
		}
		// Small levels run 1 to 8. For 2-8 the count becomes 9, so the next ID is 3-1. For 5-8 the
		// big level becomes 6 and the method returns.
		smallNum += 1;
		if(smallNum > 8)
		{
			bigNum += 1;
			// Rolling past the last small level of big level 5 stops here and looks up nothing
			// further.
			if(bigNum > 5)
			{
				Debug.LogError("通关了。。。执行通关程序，return");
				return;
			}
			smallNum = 1;
		}
		string nextID = bigNum.ToString()+"-"+smallNum.ToString();
		// Finds the next cell by its object name, so cell objects must be named with their ID
		// appended to "LevelSmallCell(Clone)". Their big-level parents must have the big number
		// appended in the same way.
		GameObject go  = transform.parent.parent.parent.Find(
			"LevelBigCell(Clone)"+bigNum.ToString()+
			"/ShowCellPanel/LevelSmallCell(Clone)"+
			nextID+"/ItemLockBack").gameObject;
		go.SetActive(false);
		// Selecting the newly unlocked cell moves the marker and the panel onto it.
		go.transform.parent.GetComponent<LevelSmallCell>().ForButClick();
	}

	//右侧参数显示
	public void ForButClick()
	{
		Transform tempObj = Pressing.Instance.transform;
		// Sibling index 0 makes the marker draw first, behind the cell's other children.
		tempObj.SetParent(transform);
		tempObj.localPosition = Vector3.zero;
		tempObj.SetSiblingIndex(0);

		levelName.text = ID+" "+Name;
		overTimeText.text = "在"+OverTime+"S内通关";
		overHpText.text = "通关血量不低于"+OverHp;
		overNumText.text = "击杀"+OverNum+"个怪物";
		awardGoldText.text = AwardGold;
		awardExpText.text = AwardExp;
		awardDiamondText.text = AwardDiamond;
		// Publishes the level's settings first, then updates the pass icons.
		ForChangeMediator();
		ForShowRight();
	}
	void ForChangeMediator()
	{
		// Copies every setting except PicID and IsPass. It also sets the game mode to LevelGame.
		MediatorTools.Instance.ID = ID;
		MediatorTools.Instance.Name = Name;
		MediatorTools.Instance.Message = Message;
		MediatorTools.Instance.OverTime = OverTime;
		MediatorTools.Instance.OverHp = OverHp;
		MediatorTools.Instance.OverNum = OverNum;
		MediatorTools.Instance.AwardGold = AwardGold;
		MediatorTools.Instance.AwardDiamond = AwardDiamond;
		MediatorTools.Instance.AwardExp = AwardExp;
		MediatorTools.Instance.OverTimeProgress = OverTimeProgress;
		MediatorTools.Instance.OverHpProgress = OverHpProgress;
		MediatorTools.Instance.OverNumProgress = OverNumProgress;
		MediatorTools.Instance.EnemyAttackAlpha = EnemyAttackAlpha;
		MediatorTools.Instance.EnemyDefenseAlpha = EnemyDefenseAlpha;
		MediatorTools.Instance.WavesID = WavesID;
		MediatorTools.Instance.WavesWaitTime = WavesWaitTime;
        MediatorTools.Instance.IsDay = IsDay;
        MediatorTools.Instance.gameModeType = GameModeEnum.LevelGame;
    }

	private void  ForShowRight()
	{
		// Only "0" shows the "no" icon. Any other value, null included, shows "ok", while ShowStar
		// counts only "1".
		if(OverTimeProgress == "0")
		{
			overTimeRight.sprite = Resources.Load<Sprite>("UI/Images/i1_no");
		}
		else
		{
			overTimeRight.sprite = Resources.Load<Sprite>("UI/Images/i2_ok");
		}
		
		if(OverHpProgress == "0")
		{
			overHpRight.sprite = Resources.Load<Sprite>("UI/Images/i1_no");
		}
		else
		{
			overHpRight.sprite = Resources.Load<Sprite>("UI/Images/i2_ok");
		}
		
		if(OverNumProgress == "0")
		{
			overNumRight.sprite = Resources.Load<Sprite>("UI/Images/i1_no");
		}
		else
		{
			overNumRight.sprite = Resources.Load<Sprite>("UI/Images/i2_ok");
		}
	}

	/// <summary>
	/// The list needs at least 24 entries. Entries 18 to 22 are not read, and IsDay comes from
	/// index 23.
	/// </summary>
	public void GetMyValue(List<string> value)
	{
		ID = value[0];
		Name = value[1];
		Message = value[2];
		OverTime = value[3];
		OverHp = value[4];
		OverNum = value[5];
		AwardGold = value[6];
		AwardDiamond = value[7];
		AwardExp = value[8];
		EnemyAttackAlpha = value[9];
		EnemyDefenseAlpha = value[10];
		OverTimeProgress = value[11];
		OverHpProgress = value[12];
		OverNumProgress = value[13];
		PicID = value[14];
		IsPass = value[15];
		WavesID = value[16];
		WavesWaitTime = value[17];
        IsDay = value[23];
    }
	void HelpDestoryResources()
	{

	}
}
