/*
 * Drives the in-battle weapon bar: for each of four weapon slots it shows or hides the slot's
 * toggle, its ammo capacity UI and the weapon object found under the main camera, and on selection
 * pushes that weapon's type, fire interval and bullet data into Player and MediatorTools. Public
 * ForXToggle handlers defer the work one frame through HelpWeaponNextFrame into HelpWeapon, which
 * calls HelpSetActive for the UI and, when a slot is switched on, ForShowWeaponData, which reads
 * bullet data via ForMediatorBulletData and ForHelpMediator. HelpStart must finish its camera
 * lookups before the handlers can switch real weapons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 武器图标面板 切换面板处理
/// </summary>
public class WeaponToggle : MonoBehaviour
{
    // 玩家射速插值
    public float playerFrieTimer;

    // 武器切换类
    // 基础武器类
    private WeaponBase baseWeapon;
    // 武器类
    private WeaponBase mainWeapon;
    // 子弹类
    private WeaponBase rocketWeapon;
    // 重型武器类
    private WeaponBase heavyWeapon;

    /// <summary>
    /// 武器
    /// </summary>
    public GameObject baseToggle;
    public GameObject mainToggle;
    public GameObject rocketToggle;
    public GameObject heavyToggle;

    /// <summary>
    /// 子弹容量
    /// </summary>
    public GameObject capacityBaseText;
    /// <summary>
    /// Per-slot capacity text and image, shown only while that slot's weapon is switched on.
    /// </summary>
    public GameObject capBaseImg;
    public GameObject capacityMainText;
    public GameObject capMainImg;
    public GameObject capacityRocketText;
    public GameObject capRocketImg;
    public GameObject capacityHeavyText;
    public GameObject capHeavyImg;

    // 绿色的图片位置框
    public GameObject basePosImage;
    /// <summary>
    /// Marker images per slot, shown and hidden together with the capacity UI.
    /// </summary>
    public GameObject mainPosImage;
    public GameObject rocketPosImage;
    public GameObject heavyPosImage;

    /// <summary>
    /// 武器类型 挂载两个 一个player和AttackTimer 另一个那三个AI类 应对不同随机数情况
    /// </summary>
    public WeaponEnum weaponType;
    
    void Start()
    {
        StartCoroutine(HelpStart());
    }

    /// <summary>
    /// Waits 0.28 seconds, then looks up the four weapon components among the main camera's
    /// children; GetComponentInChildren without arguments skips inactive children, and a weapon
    /// that is not found stays null so its slot is hidden.
    /// </summary>
    private IEnumerator HelpStart()
    {
        yield return new WaitForSeconds(0.28f);

        baseWeapon = Camera.main.transform.GetComponentInChildren<PistolWeapon>();
        mainWeapon = Camera.main.transform.GetComponentInChildren<MainWeapon>();
        rocketWeapon = Camera.main.transform.GetComponentInChildren<RocketWeapon>();
        heavyWeapon = Camera.main.transform.GetComponentInChildren<HeavyWeapon>();

        // All four slots are first queued as off, hiding every capacity UI and deactivating every
        // found weapon.
        ForBaseToggle(false);
        ForMainToggle(false);
        ForRocketToggle(false);
        ForHeavyToggle(false);

        // The player's saved weapon type picks which Toggle is checked and which slot is queued as
        // on; NullWeapon selects none.
        weaponType = Player.Instance.weaponType;
        switch (weaponType)
        {
            case WeaponEnum.NullWeapon:
                break;
            case WeaponEnum.BaseWeapon:
                transform.Find("BaseGunBut").GetComponent<Toggle>().isOn = true;
                ForBaseToggle(true);
                break;
            case WeaponEnum.MainWeapon:
                transform.Find("MainGunBut").GetComponent<Toggle>().isOn = true;
                ForMainToggle(true);
                break;
            case WeaponEnum.RocketWeapon:
                transform.Find("RocketGunBut").GetComponent<Toggle>().isOn = true;
                ForRocketToggle(true);
                break;
            case WeaponEnum.HeavyWeapon:
                transform.Find("HeavyGunBut").GetComponent<Toggle>().isOn = true;
                ForHeavyToggle(true);
                break;
            default:
                break;
        }

        // Deferred calls run in order, so this base switch is applied after the one above: when
        // baseWeapon exists it ends active with its capacity UI shown, and ForShowWeaponData
        // leaves Player.Instance.weaponType as BaseWeapon.
        ForBaseToggle(true);
    }

    /// <summary>
    /// 公开接口
    /// </summary>
    /// <param name="isOn"></param>
    public void ForBaseToggle(bool isOn)
    {
        // Each switch is deferred one frame through HelpWeaponNextFrame, so calls made together
        // apply in call order on the next frame.
        StartCoroutine( HelpWeaponNextFrame(baseWeapon, isOn, WeaponEnum.BaseWeapon));       
    }

    /// <summary>
    /// 公开接口
    /// </summary>
    /// <param name="isOn"></param>
    public void ForMainToggle(bool isOn)
    {
        // As in each handler, the weapon field is read at call time, so a call before HelpStart's
        // lookups passes null and the slot is only hidden.
        StartCoroutine(HelpWeaponNextFrame(mainWeapon, isOn, WeaponEnum.MainWeapon));
    }

    /// <summary>
    /// 公开接口
    /// </summary>
    /// <param name="isOn"></param>
    public void ForRocketToggle(bool isOn)
    {
        StartCoroutine(HelpWeaponNextFrame(rocketWeapon, isOn, WeaponEnum.RocketWeapon));
    }

    /// <summary>
    /// 公开接口
    /// </summary>
    /// <param name="isOn"></param>
    public void ForHeavyToggle(bool isOn)
    {
        StartCoroutine(HelpWeaponNextFrame(heavyWeapon, isOn, WeaponEnum.HeavyWeapon));
    }

    /// <summary>
    /// Yields one frame, then applies HelpWeapon with the weapon reference captured when the
    /// coroutine was started.
    /// </summary>
    private IEnumerator HelpWeaponNextFrame(WeaponBase weaponClass, bool isOn, WeaponEnum type)
    {
        yield return null;
        HelpWeapon(weaponClass, isOn, type);
    }

    /// <summary>
    /// 判断武器切换 是否显示武器 等对应的变换
    /// </summary>
    /// <param name="weaponClass"></param>
    /// <param name="isOn"></param>
    private void HelpWeapon(WeaponBase weaponClass, bool isOn, WeaponEnum type)
    {
        // UI层执行变化，和传别人武器类型  已经改变武器类型
        // 如果不存在武器
        if (weaponClass == null)
        {
            // No weapon: the slot toggle is hidden and the capacity UI is left as it was.
            HelpSetActive(type, false);
        }
        // 显示对应的那一堆UI变化 并且设置武器的激活 修改武器类型
        else if (isOn)
        {          
            // Switching on shows the slot with its capacity UI, activates the weapon object and
            // makes it the player's current weapon.
            HelpSetActive(type, true, true);                      
            weaponClass.gameObject.SetActive(true);
            // 展示武器下面的子弹信息
            ForShowWeaponData(type);
        }
        // 否则 显示对应的那一堆UI变化 并且设置武器的未激活
        else if (!isOn)
        {         
            // Switching off keeps the slot visible but hides its capacity UI and deactivates the
            // weapon; the player's weapon type is not changed here.
            HelpSetActive(type, true, false);           
            weaponClass.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 最外层UI面板 根据isActiv显示和隐藏武器格子和武器栏
    /// 根据isShow显示部分子弹栏和容量文本
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isActive"></param>
    /// <param name="isShow"></param>
    private void HelpSetActive(WeaponEnum type , bool isActive , bool isShow = false)
    {
        // Each weapon case returns, so the closing log line runs only for an unknown type.
        // Capacity UI is touched only when isActive is true; hiding a slot leaves its capacity UI
        // unchanged.
        switch (type)
        {
            case WeaponEnum.BaseWeapon:
                //  基础武器的一大堆 UI变化 一大堆数据执行方法集合
                baseToggle.SetActive(isActive);
                if (isActive) 
                {               
                    // GameObject.Find returns only active objects, and null when nothing on the
                    // path matches, in which case SetActive throws.
                    GameObject.Find("FriePanel(Clone)/CapacityPic/BaseBack").SetActive(isShow);
                    capacityBaseText.SetActive(isShow);
                    capBaseImg.SetActive(isShow);
                    basePosImage.SetActive(isShow);
                }
                return;
            case WeaponEnum.MainWeapon:
                mainToggle.SetActive(isActive);
                if (isActive)
                {
                    GameObject.Find("FriePanel(Clone)/CapacityPic/MainBack").SetActive(isShow);
                    capacityMainText.SetActive(isShow);
                    capMainImg.SetActive(isShow);
                    mainPosImage.SetActive(isShow);
                }
                return;
            case WeaponEnum.RocketWeapon:
                rocketToggle.SetActive(isActive);
                if (isActive)
                {
                    GameObject.Find("FriePanel(Clone)/CapacityPic/RocketBack").SetActive(isShow);
                    capacityRocketText.SetActive(isShow);
                    capRocketImg.SetActive(isShow);
                    rocketPosImage.SetActive(isShow);
                }
                return;
            case WeaponEnum.HeavyWeapon:
                heavyToggle.SetActive(isActive);
                if (isActive)
                {
                    GameObject.Find("FriePanel(Clone)/CapacityPic/HeavyBack").SetActive(isShow);
                    capacityHeavyText.SetActive(isShow);
                    capHeavyImg.SetActive(isShow);
                    heavyPosImage.SetActive(isShow);
                }
                return;
            default:
                Debug.LogError("不可以有空的枚举类型武器");
                break;
        }
        Debug.Log("执行对应的自己按钮消失的方法");
    }

    /// <summary>
    /// 显示武器对应的子弹 数据
    /// </summary>
    /// <param name="type"></param>
    private void ForShowWeaponData(WeaponEnum type)
    {
        // 基础武器类
        WeaponBase currentWeapon = null;
        // 用于子弹传值
        weaponType = type;
        // Player.Instance.weaponType is updated before the switch, so it changes even for an
        // unknown type.
        Player.Instance.weaponType = weaponType;
        switch (type)
        {
            case WeaponEnum.BaseWeapon:
                currentWeapon = PistolWeapon.Instance;
                ForMediatorBulletData(type);
                break;
            case WeaponEnum.MainWeapon:
                currentWeapon = MainWeapon.Instance;
                ForMediatorBulletData(type);
                break;
            case WeaponEnum.RocketWeapon:
                currentWeapon = RocketWeapon.Instance;
                ForMediatorBulletData(type);
                break;
            case WeaponEnum.HeavyWeapon:
                currentWeapon = HeavyWeapon.Instance;
                ForMediatorBulletData(type);
                break;
            default:
                break;
        }
        // For an unknown type currentWeapon stays null and this throws. AttackTimer must parse
        // as a float; it becomes the player's fire interval.
        Player.Instance.playerFrieTimer = float.Parse(currentWeapon.AttackTimer);
    }

    /// <summary>
    /// 更改中介类里枪对应的子弹信息
    /// </summary>
    /// <param name="type"></param>
    private void ForMediatorBulletData(WeaponEnum type)
    {
        // Each weapon's cloneID, taken from its singleton, is used as the bullet ID to load.
        switch (type)
        {
            case WeaponEnum.BaseWeapon:
                ForHelpMediator(PistolWeapon.Instance.cloneID);
                break;
            case WeaponEnum.MainWeapon:
                ForHelpMediator(MainWeapon.Instance.cloneID);
                break;
            case WeaponEnum.RocketWeapon:
                ForHelpMediator(RocketWeapon.Instance.cloneID);
                break;
            case WeaponEnum.HeavyWeapon:
                ForHelpMediator(HeavyWeapon.Instance.cloneID);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 帮助中介类处理子弹数据
    /// </summary>
    /// <param name="bulletID"></param>
    private void ForHelpMediator(string bulletID)
    {
        // The read data must hold bulletID as a key with at least 11 entries; positions 0 to 10
        // are copied in order into MediatorTools, overwriting the previous weapon's bullet data.
        Dictionary<string, List<string>> _readData = Model.Instance.ReadBulletData(bulletID);

        MediatorTools.Instance.bulletID = _readData[bulletID][0];
        MediatorTools.Instance.bulletType = _readData[bulletID][1];
        MediatorTools.Instance.bulletName = _readData[bulletID][2];
        MediatorTools.Instance.Price = _readData[bulletID][3];
        MediatorTools.Instance.Power = _readData[bulletID][4];
        MediatorTools.Instance.Level = _readData[bulletID][5];
        MediatorTools.Instance.Attack = _readData[bulletID][6];
        MediatorTools.Instance.AttackDefense = _readData[bulletID][7];
        MediatorTools.Instance.Message = _readData[bulletID][8];
        MediatorTools.Instance.EffectPath = _readData[bulletID][9];
        MediatorTools.Instance.BoomSound = _readData[bulletID][10];
    }
}
