/*
 * Shows one weapon card: icon, name, price and four stat bars scaled against the weapon type's
 * limits from Model. A click either starts a purchase or toggles the equipped state. It buys when
 * the card's button shows the buy sprite. The purchase writes the item into MediatorTools, calls
 * BuyRequestObj and opens BuyPanel a frame later. The toggle broadcasts through DressButEventObj,
 * and every card subscribed to it handles the broadcast in ForDressEvent. A same-type card whose
 * button is neither equip nor buy, and whose ID differs, reverts to unequipped.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;
using DebugTool;
using UnityEngine.UI;

public class WeaponCard : UnityInstanceBase<WeaponCard>
{
	public string  ID;
	/// <summary>
	/// Must equal a WeaponEnum name, or _enumType throws.
	/// </summary>
	public string Type;
	public string Name;
	public string Price;
	public string IsDress;
	public string Level;
	public string Force;
	public string Attack;
	public string AttackDefense;
	public string AttackTimer;
	/// <summary>
	/// Capacity uses the "magazine/reserve" format, such as "30/90".
	/// </summary>
	public string Capacity;
	public string AtkLimit;
	public string AtkDefLimit;
	public string AtkTimerLimit;
	public string CapacityLimit;
	public Text nameText;
	public Text priceText;
	public GameObject atk;
	public GameObject atkDef;
	public GameObject atkTimer;
	public GameObject capacity;

	/// <summary>
	/// Any type other than Store hides the price by setting its alpha to 0.
	/// </summary>
	public CardType _cardType;
	/// <summary>
	/// These are the denominators of the stat bars, set in ForSqliteLimitValue.
	/// </summary>
	private float _atkLimit;
	private float _atkDefLimit;
	private float _atkTimerLimit;
	private float _capacityLimit;

	//本类特有参数，已解决UI重复绘制的问题
	private Sprite dressSprite;
	private Sprite dressOverSprite;
	private Sprite buySprite;
	private Image _thisImg;
	private Sprite showIcon;
	private Image _showIcon;

	//类型转换。
	public WeaponEnum _enumType
	{
		get{return (WeaponEnum)Enum.Parse(typeof(WeaponEnum),Type);}
	}


	protected override void  Awake()
	{
		base.Awake();

		dressSprite = Resources.Load<Sprite>("UI/Buttons/b9_equip");
		dressOverSprite = Resources.Load<Sprite>("UI/Buttons/b8_equipd");
		buySprite = Resources.Load<Sprite>("UI/Buttons/b6_buy");

		_showIcon = transform.Find("ShowIconBack/ShowIcon").GetComponent<Image>();

		DressButEventObj.Instance.DressButEvent += new DressButEventObj.DressButDele(ForDressEvent);

		_thisImg = transform.Find("ClickBut").GetComponent<Image>();
	}


	void Start()
	{
		// Limits must be loaded before ForShowProgress divides by them.
		ForSqliteLimitValue();

		showIcon = Resources.Load<Sprite>("UI/Images/weapon/"+ID);
		
		// Sizes the icon to the sprite's own rect. A missing sprite makes this line throw.
		_showIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(showIcon.rect.width,showIcon.rect.height);
		
		_showIcon.sprite = showIcon;

		nameText.text = Name;
		priceText.text = Price+"金币";

		if(_cardType != CardType.Store)
		{
			priceText.color = new Color(1,1,1,0);
		}

		if(IsDress == "0")
		{
			GetComponent<Image>().color = Color.white;
		}
		else if(IsDress == "1")
		{
			
		}

		ForShowProgress();
	}

	void ForShowProgress()
	{
		// An attack of 30 against a limit of 60 fills half the bar. The timer is inverted: a limit
		// of 0.2 over a timer of 0.4 also fills half, so a shorter interval fills more.
		atk.transform.Find("ProgressBack/Progress").GetComponent<Image>().fillAmount = (float.Parse(Attack)/_atkLimit);
		atkDef.transform.Find("ProgressBack/Progress").GetComponent<Image>().fillAmount = (float.Parse(AttackDefense)/_atkDefLimit);
		atkTimer.transform.Find("ProgressBack/Progress").GetComponent<Image>().fillAmount = (_atkTimerLimit/float.Parse(AttackTimer));
		
		//难点！弹药容量处理！
		string[] capacityParts =  Capacity.Split('/');
		float magazine = float.Parse(capacityParts[0]);
		float reserve = float.Parse(capacityParts[1]);
		
		// "30/90" against a limit of "50/150" gives 120/200, which fills 0.6.
		capacity.transform.Find("ProgressBack/Progress").GetComponent<Image>().fillAmount = (magazine + reserve)/_capacityLimit;
	}

	//这里的数据要经常刷新
	private void ForSqliteLimitValue()
	{
		Dictionary< string, List<string> > dict = null;
		// NullWeapon and any other value leave dict null, and the foreach below then throws.
		switch(_enumType)
		{
		case WeaponEnum.NullWeapon:
			break;
		case WeaponEnum.BaseWeapon:
			dict = Model.Instance.ReadWeaponLimitCfg("1001");
			break;
		case WeaponEnum.MainWeapon:
			dict = Model.Instance.ReadWeaponLimitCfg("2001");
			break;
		case WeaponEnum.RocketWeapon:
			dict = Model.Instance.ReadWeaponLimitCfg("3001");
			break;
		case WeaponEnum.HeavyWeapon:
			dict = Model.Instance.ReadWeaponLimitCfg("4001");
			break;
		default:
			break;
		}

		List<string> lastRow = null;

		// Keeps the row the enumeration yields last. Columns 2 to 5 of that row are the attack,
		// defense, timer and capacity limits.
		foreach (List<string> list in dict.Values) 
		{
			lastRow = list;
		}

		AtkLimit = lastRow[2];
		AtkDefLimit = lastRow[3];
		AtkTimerLimit = lastRow[4];
		CapacityLimit = lastRow[5];

		_atkLimit = float.Parse(AtkLimit);
		_atkDefLimit = float.Parse(AtkDefLimit);
		_atkTimerLimit = float.Parse(AtkTimerLimit);
		string[] capacityParts = CapacityLimit.Split('/');
		float magazine = float.Parse(capacityParts[0]);
		float reserve = float.Parse(capacityParts[1]);
		
		_capacityLimit = magazine + reserve;
	}
	
	//排除空值情况的新方法
	public void ForClickBut()
	{

		// A short pulse that scales to 1.1 and back, 0.08 seconds each way.
		transform.DOScale(Vector3.one*1.1f,0.08f).OnComplete(()=>{
			transform.DOScale(Vector3.one*1f,0.08f);});

		// The mode is chosen by the sprite on the first child Button's Image. "b6_buy" is the same
		// resource as buySprite.
		if(GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite.name == "b6_buy")
		{
			Debug.LogError("点击购买按钮了,执行购买逻辑");
			MediatorTools.Instance.buyObjID = ID;
			MediatorTools.Instance.buyObjType = Type;
			MediatorTools.Instance.buyObjName = Name;
			MediatorTools.Instance.buyObjPrice = Price;

			BuyRequestObj.Instance.ForBuyAction(ID,transform);
			this.StartCoroutine(HelpPushBuyPanel());
		}
		else
		{
			// Broadcasting first is harmless to this card, because its own handler returns when
			// pressID matches its ID.
			DressButEventObj.Instance.DressEventAction(_enumType,ID);//允许点击时广播状态
			ForChangeImageAndSqlite();
		}

	}

	private IEnumerator HelpPushBuyPanel()
	{
		yield return null;
		UIManager.Instance.PushPanel("BuyPanel");
	}
	//点击事件，当被点击时委托给要执行的UI渲染
	//四个UI图对应
	void ForDressEvent(WeaponEnum type,string pressID)
	{
		// Only cards of the same weapon type react.
		if(type == this._enumType)
		{
			//这个判断时解决，自己不会变为装备上
			if(_thisImg.sprite == dressSprite||pressID == this.ID || _thisImg.sprite == this.buySprite)
				return;
			//变为白色
			GetComponent<Image>().color = Color.white;
			IsDress = "0";
			//变为原始按钮模式
			_thisImg.sprite = dressSprite;
			//分类保存装备武器（唯一）
			DressWeaponTools.Instance.ForSaveHaveWeaponInCpu(ID,_thisImg,dressSprite,dressOverSprite);
			////该卡片已装备武器。

			GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = _thisImg.sprite;
			
		}
	}

	//只触发自身状态
	void ForChangeImageAndSqlite()
	{
		//直接触发状态

		if(IsDress == "0")
		{
			// "0" becomes equipped and "1" becomes unequipped. Any other value is only logged, but
			// the save and sprite copy below still run.
			IsDress = "1";
			_thisImg.sprite = dressOverSprite;
		}
		else if(IsDress == "1")
		{
			IsDress = "0";
			_thisImg.sprite = dressSprite;
			GetComponent<Image>().color = Color.white;
		}
		else
		{
			Debug.LogError("不可以有空值");
		}
		
		//分类保存装备武器（唯一）
		DressWeaponTools.Instance.ForSaveHaveWeaponInCpu(ID,_thisImg,dressSprite,dressOverSprite);
		////该卡片已装备武器。
		
		GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = _thisImg.sprite;
	}

	IEnumerator HelpUpDateSqlite(string sqlText)
	{
		yield return null;
	}
}
