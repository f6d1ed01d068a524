/*
 * Player singleton that chooses which weapon to fire, takes damage and drives the health bar.
 * Start waits 0.2 seconds, then picks the first weapon whose static instance is set, in the order
 * pistol, main, rocket, heavy. PlayerFrie forwards each shot to that weapon. Damage is reduced by
 * armor and raised by armor piercing. The health bar, found by its path, is then updated, and
 * reaching zero pushes the lose panel only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : PlayerBase
{
  
    private static Player instance;

    public static Player Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Seconds between shots; the fire button copies it into its own interval whenever it fires.
    /// </summary>
    public float playerFrieTimer;

    private Image goHp;

    /// <summary>
    /// Wave Kill
    /// </summary>
    public int killNum;



    /// <summary>
    /// Selected weapon, set by WaitStart and read by PlayerFrie and the main crosshair.
    /// </summary>
    public WeaponEnum weaponType;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        killNum = 0;
        // Asks the SDK tool for its banner action as soon as the player is created.
        SDKTool.Instance.doAction.SDKAction(SDKActionType.Banner, AwardType.None, "true", PanelType.None, 0, 0);
    }

	private int deathIndex = 0;
    private IEnumerator WaitStart()
    {
        // The wait lets the weapons' Awake calls set their static instances before one is chosen.
        yield return new WaitForSeconds(0.2f);
        if (PistolWeapon.Instance != null)
        {
            weaponType = WeaponEnum.BaseWeapon;
        }
        else if (MainWeapon.Instance != null)
        {
            weaponType = WeaponEnum.MainWeapon;
        }
        else if (RocketWeapon.Instance != null)
        {
            weaponType = WeaponEnum.RocketWeapon;
        }
        else if (HeavyWeapon.Instance != null)
        {
            weaponType = WeaponEnum.HeavyWeapon;
        }
        else
        {
            Debug.LogError("什么枪都没带");
        }
    }

    void Start()
    {
        StartCoroutine(WaitStart());
    }

    IEnumerator WaitCheck()
    {
        yield return new WaitForSeconds(0.3f);
        goHp = GameObject.Find("Canvas/FriePanel(Clone)/PlayerHp/Hp").GetComponent<Image>();
    }

    /// <summary>
    /// 玩家开火
    /// </summary>
    public void PlayerFrie()
    {
        switch (weaponType)
        {
            case WeaponEnum.BaseWeapon:
                if (PistolWeapon.Instance != null)
                {
                    PistolWeapon.Instance.WeaponFrie();
                }
                break;
            case WeaponEnum.MainWeapon:
                if (MainWeapon.Instance != null)
                {
                    MainWeapon.Instance.WeaponFrie();
                }
                break;
            case WeaponEnum.RocketWeapon:
                if (RocketWeapon.Instance != null)
                {
                    RocketWeapon.Instance.WeaponFrie();
                }
                break;
            case WeaponEnum.HeavyWeapon:
                if (HeavyWeapon.Instance != null)
                {
                    HeavyWeapon.Instance.WeaponFrie();
                }
                break;
            default:
                break;
        }
    }

    public void BeHurt(float atk, float atkDef = 0)
    {
        //伤害减免
        float helpDef = _Defense / (100.0f + _Defense);
        //穿甲伤害加成
        float helpAtkDef = (100 + _Defense) / (100 + _Defense * (1 - atkDef));
        float helpAtk = atk * helpAtkDef;
        float finalAtk = helpAtk * (1 - helpDef);
        helpPlayerHp = helpPlayerHp - finalAtk;
        ShowHpUI(helpPlayerHp, playerHp);
    }

    private void ShowHpUI(float helpHp,float hpOld)
    {
        var hpImage = GameObject.Find("Canvas/FriePanel(Clone)/PlayerHp/Hp").GetComponent<Image>();
        // Red stays at 1 while green and blue follow the ratio, so the bar shades from white at
        // full health to red near empty.
        float hpRatio = helpHp / hpOld;//剩余血条
        hpImage.fillAmount = hpRatio;
        hpImage.color = new Color(1, hpRatio, hpRatio, 1.0f);
        // A hit that leaves the fill at or below zero calls ForDeath; any other hit fades in the
        // damage panel.
        if (hpImage.fillAmount <= 0)
        {
            ForDeath();
        }
		else
		{
			DamagePanel.Instance.DoDamageFade();
		}
    }

    void ForDeath()
    {
		// deathIndex lets only the first death push the lose panel, even though later hits still
		// reach ForDeath.
		if(deathIndex == 0)
		{
			Debug.LogError("猪脚：我死了，执行我死亡操作");
			UIManager.Instance.PushPanel("LosePanel");
			deathIndex++;
		}
    }
}
