/*
 * A weapon component that loads its stats by cloneID and tracks a two-level ammo count, a magazine
 * plus a reserve, shown on a fire-panel UI. It fires bullet prefabs from a muzzle point toward
 * whatever the screen-centre ray hits. Awake starts the frame-deferred data read and at once looks
 * up the muzzle, effect, audio and UI objects; the read then writes ammo text to the slot OnEnable
 * picked from _Type. WeaponFrie spends a round, reloads through HelpCapasityBullet when the
 * magazine is empty, and does nothing useful when both counts are zero. FixedUpdate eases the ammo
 * fill image and every 0.2 s raises EventRedColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 武器基类
/// </summary>
public class WeaponBase : MonoBehaviour 
{
    public string ID;
    public string Type;
    public string Name;
    public string Price;
    public string Level;
    public string Attack;
    public string AttackDefense;
    public string AttackTimer;
    public string DanKePath;
    public string Message;
    public string Capacity;
    public string Path;
    public string Power;
    public string Force;
    public string BulletPath;
    public string ShotSound;
    public string ShotNSound;

    //这里是当前数据库读过来大单弹夹的总量
    public int _bigCapasity;
    //装弹量
    public int _smallCapasity;
    //这里是帮助大弹夹给小弹夹装弹用的 还是限制小弹夹使用的量
    public int _helpCapasity;

    /// <summary>
    /// Subscribers get true when the screen-centre ray hits an Enemy-tagged collider and false when
    /// it hits anything else; nothing is raised when the ray hits nothing.
    /// </summary>
    public delegate void OkRedColorDele(bool isOk);
    public event OkRedColorDele EventRedColor;

    /// <summary>
    /// The null check keeps the event from being invoked with no subscribers, which would throw.
    /// </summary>
    private void ForEventRedColor(bool isOk)
    {
        if (EventRedColor!=null)
        {
            EventRedColor(isOk);
        }
    }

    /// <summary>
    /// cloneID is the key for the data model read and must be set before Awake, since both Awake
    /// and the coroutine read it.
    /// </summary>
    public string cloneID;
    protected Button _capacityBut;
    protected GameObject capacityText;
    protected Image capImg;

    private GameObject capacityBaseText;
    private GameObject capacityMainText;
    private GameObject capacityRocketText;
    private GameObject capacityHeavyText;
    private Image capBaseImg;
    private Image capMainImg;
    private Image capRocketImg;
    private Image capHeavyImg;

    /// <summary>
    /// _Type is the weapon kind parsed from the record; _gunType remembers the kind for which
    /// _bulletGo was last cached in CloneBullet.
    /// </summary>
    protected WeaponEnum _Type;
    private WeaponEnum _gunType;

    //子弹的Go申请好后，放在内存里面吧
    private GameObject _bulletGo;

    private Transform _gunPos;
    private ParticleSystem _gunPosEffect;
    private AudioSource _gunAudio;

    //这里是武器Excel读的射速，密集型，子弹发出几率
    private float _BulletExcursionTimer
    {
        // Reparsed on each read: AttackTimer "0.1" gives 0.18 seconds, the window
        // ForRangePosResume uses to treat shots as continuous fire.
        get
        {
            return float.Parse(AttackTimer) * 1.8f;
        }
    }

    /// <summary>
    /// Start of the current spread window in game time; 0 means no window has started.
    /// </summary>
    private float _oldTimer;

    //射击需要使用的时间
    private float _AttackTimer
    {
        get
        {
            return float.Parse(AttackTimer);
        }
    }

    /// <summary>
    /// Maps the player's selected weapon type to that weapon's singleton; returns null when the
    /// singleton is missing, and also logs when the type is not one of the four listed.
    /// </summary>
    private WeaponBase CurrentWeapon
    {
        get
        {
            switch (Player.Instance.weaponType)
            {
                case WeaponEnum.BaseWeapon:
                    if (PistolWeapon.Instance != null)
                    {
                        return PistolWeapon.Instance;
                    }
                    break;
                case WeaponEnum.MainWeapon:
                    if (MainWeapon.Instance != null)
                    {
                        return MainWeapon.Instance;
                    }
                    break;
                case WeaponEnum.RocketWeapon:
                    if (RocketWeapon.Instance != null)
                    {
                        return RocketWeapon.Instance;
                    }
                    break;
                case WeaponEnum.HeavyWeapon:
                    if (HeavyWeapon.Instance != null)
                    {
                        return HeavyWeapon.Instance;
                    }
                    break;
                default:
                    Debug.LogError("不可以有空值");
                    return null;
            }
            return null;
        }
    }

    protected virtual void Awake()
    {
        // The coroutine waits a frame before reading, so Initialize below runs before any record
        // field is set.
        StartCoroutine(ForReadMySqlite(cloneID));
        Initialize();
    }

    private void Initialize()
    {
        // Model/GunPos must exist under this object, because the particle and audio lookups start
        // from it.
        _gunPos = transform.Find("Model/GunPos");
        _gunPosEffect = _gunPos.transform.GetComponentInChildren<ParticleSystem>();
        _gunAudio = transform.GetComponent<AudioSource>();

        capacityBaseText = GameObject.Find("FriePanel(Clone)/CapacityPic/BaseBack/Text");
        capacityMainText = GameObject.Find("FriePanel(Clone)/CapacityPic/MainBack/Text");
        capacityRocketText = GameObject.Find("FriePanel(Clone)/CapacityPic/RocketBack/Text");
        capacityHeavyText = GameObject.Find("FriePanel(Clone)/CapacityPic/HeavyBack/Text");

        capBaseImg = GameObject.Find("FriePanel(Clone)/CapacityPic/BaseBack/BulPic").GetComponent<Image>();
        capMainImg = GameObject.Find("FriePanel(Clone)/CapacityPic/MainBack/BulPic").GetComponent<Image>();
        capRocketImg = GameObject.Find("FriePanel(Clone)/CapacityPic/RocketBack/BulPic").GetComponent<Image>();
        capHeavyImg = GameObject.Find("FriePanel(Clone)/CapacityPic/HeavyBack/BulPic").GetComponent<Image>();

        // _capacityBut is per instance, so each weapon finds the shared button and adds its own
        // listener; ForResumeCapacityBut then ignores clicks unless this weapon is the selected
        // type.
        if (_capacityBut==null)
        {
            _capacityBut = GameObject.Find("Canvas/FriePanel(Clone)/CapacityBut").GetComponent<Button>();
            _capacityBut.onClick.AddListener(ForResumeCapacityBut);
        }
     }

    protected virtual void OnEnable()
    {
        // Each enable slides the weapon from local x = 2 to 0 and straightens it over 0.5 s;
        // OnDisable tweens back out in 0.2 s.
        transform.localPosition = new Vector3(2, 0, 0);
        transform.DOLocalMoveX(0, 0.5f);
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);

        // Chooses which of the four UI slots this weapon writes ammo to; for any other _Type the
        // previous capacityText and capImg stay as they were.
        switch (_Type)
        {
            case WeaponEnum.BaseWeapon:
                capacityText = capacityBaseText;
                capImg = capBaseImg;
                break;
            case WeaponEnum.MainWeapon:
                capacityText = capacityMainText;
                capImg = capMainImg;
                break;
            case WeaponEnum.RocketWeapon:
                capacityText = capacityRocketText;
                capImg = capRocketImg;
                break;
            case WeaponEnum.HeavyWeapon:
                capacityText = capacityHeavyText;
                capImg = capHeavyImg;
                break;
            default:
                break;
        }
    }

    protected virtual void OnDisable()
    {
        transform.DOLocalMoveX(2, 0.2f);
        transform.DOLocalRotate(new Vector3(0, 60, 0), 0.2f);
    }

    protected virtual IEnumerator ForReadMySqlite(string weaponID)
    {
        yield return null;
        // The parameter is overwritten with cloneID, so the argument passed in has no effect on
        // which record is read.
        weaponID = cloneID;
        Dictionary<string, List<string>> weaponDic = Model.Instance.ReadWeaponData(weaponID);
        // Fields are taken by fixed column position 0 to 15; the record needs at least 16 entries
        // in this order, which differs from the field declarations (Force comes before Attack).
        ID = weaponDic[weaponID][0];
        Type = weaponDic[weaponID][1];
        Name = weaponDic[weaponID][2];
        Price = weaponDic[weaponID][3];
        Level = weaponDic[weaponID][4];
        Force = weaponDic[weaponID][5];
        Attack = weaponDic[weaponID][6];
        AttackDefense = weaponDic[weaponID][7];
        AttackTimer = weaponDic[weaponID][8];
        DanKePath = weaponDic[weaponID][9];
        BulletPath = weaponDic[weaponID][10];
        Message = weaponDic[weaponID][11];
        Capacity = weaponDic[weaponID][12];
        Path = weaponDic[weaponID][13];
        ShotSound = weaponDic[weaponID][14];
        ShotNSound = weaponDic[weaponID][15];

        _Type = (WeaponEnum)System.Enum.Parse(typeof(WeaponEnum), Type);

        // Capacity is "magazine/reserve": "30/90" gives _smallCapasity 30, _bigCapasity 90, and
        // _helpCapasity 30 as the full magazine size used for reloads and for the fill ratio.
        string[] StrCapacity = Capacity.Split('/');
        _smallCapasity = int.Parse(StrCapacity[0]);
        _bigCapasity = int.Parse(StrCapacity[1]);
        _helpCapasity = _smallCapasity; capacityText.GetComponent<Text>().text = _smallCapasity + "/" + _bigCapasity;
        // _helpCapasity equals _smallCapasity at this point, so the fill image starts full.
        capImg.fillAmount = (float)_smallCapasity / _helpCapasity;
    }

    public virtual void ForResumeCapacityBut()
    {
        // Clicks reload only when this weapon is the player's current type; the coroutine is
        // hosted on the current weapon singleton.
        if (Player.Instance.weaponType ==_Type)
        {
            CurrentWeapon.StartCoroutine(HelpCapasityBullet(true));
        }
    }

    /// <summary>
    /// Reload duration in seconds, used both for the wait in HelpCapasityBullet and for the delayed
    /// HelpInvoke.
    /// </summary>
    protected float _capasityBulletTime = 1f;

    /// <summary>
    /// Reload lock: 0 means idle, HelpCapasityBullet sets it to 1 and HelpInvoke resets it, so a
    /// reload requested while one is running does nothing.
    /// </summary>
    int isCapasityOverIndex;

    private IEnumerator HelpCapasityBullet(bool isCapacityBut)
    {
        Debug.LogError("上子弹中，上子弹按钮不给点击，取消but");
        // The button is disabled even when a reload is already running; only HelpInvoke enables it
        // again.
        _capacityBut.enabled = false;
        if (isCapasityOverIndex == 0)
        {
            isCapasityOverIndex++;
            if (!isCapacityBut)
            {
                //这里是显示小UI
                ShowCapasityUI.Instance.ShowSmallUI();
                Debug.LogError("子弹装填中。。。");
                
            }
            else
            {
                Debug.LogError("子弹装填中。。。");
            }

            Debug.LogError("需要上子弹了,装填子弹中...");
            // HelpInvoke is scheduled for the moment the wait ends, clearing the lock and
            // re-enabling the button apart from the refill below.
            Invoke("HelpInvoke", _capasityBulletTime);

            //这里是装填时间
            yield return new WaitForSeconds(_capasityBulletTime);
            // Refill example with magazine size 30 and 5 left: 25 are missing, so a reserve of 90
            // makes it 30 and 65; a reserve of only 10 takes the else branch, giving 15 and 0.
            if (_helpCapasity != _smallCapasity)
            {
                if (_helpCapasity - _smallCapasity <= _bigCapasity)
                {
                    int missing = _helpCapasity - _smallCapasity;
                    _smallCapasity = _helpCapasity;
                    _bigCapasity -= missing;
                }
                //为了防止：显示的数不够的，服务的
                else
                {
                    _smallCapasity += _bigCapasity;
                    _bigCapasity = 0;
                }
            }

            capacityText.GetComponent<Text>().text = _smallCapasity + "/" + _bigCapasity;
            //扣去子弹，填充子弹图片
            ForLerpCapImgValue((float)_smallCapasity / _helpCapasity);
            Debug.LogError("子弹上完了，上子弹按钮给点击了，取消but");
        }
    }

    private bool _isCanLerp;
    private float capImgValue = 1;
    /// <summary>
    /// Only records the target; FixedUpdate applies the easing while _isCanLerp is true.
    /// </summary>
    private void ForLerpCapImgValue(float value)
    {
        capImgValue = value;
        _isCanLerp = true;
    }

    private void IsCanLerp()
    {
        // Each fixed step closes 10% of the remaining gap, then snaps once within 0.02: moving
        // from 1 toward 0.9, the first step gives 0.99.
        capImg.fillAmount = Mathf.Lerp(capImg.fillAmount, capImgValue, 0.1f);
        if (Mathf.Abs(capImg.fillAmount - capImgValue)<=0.02f)
        {
            capImg.fillAmount = capImgValue;
            _isCanLerp = false;
        }
    }

    /// <summary>
    /// Invoke finds this method by its name string, so renaming it means changing the string in
    /// HelpCapasityBullet too.
    /// </summary>
    private void HelpInvoke()
    {
        isCapasityOverIndex = 0;
        _capacityBut.enabled = true;
    }

    public virtual void WeaponFrie()
    {
        //目前有3中情况：1是两个子弹夹都空了 2是大子弹夹空，小子弹夹有 3是小子弹夹空大子弹夹没空

        if (_bigCapasity <= 0 & _smallCapasity <= 0)
        {
            // Reached only when magazine and reserve are both at or below zero; no reload starts
            // and no shot is fired.
            Debug.LogError("弹夹全部空了");
            //这里给个大UI就可以了
            ShowCapasityUI.Instance.ShowBigUI();
            AudioManager.Instance.PlayAudioEffect("Player Death");
            return;
        }
        //小弹夹空
        else if (_smallCapasity <= 0)
        {
            // An empty magazine starts a reload with the small UI instead of firing, and no round
            // is fired once that reload ends.
            Debug.LogError("小弹夹已经空了");
            AudioManager.Instance.PlayAudioEffect("Player Death");
            StartCoroutine(HelpCapasityBullet(false));
        }
        //都有子弹 并且小弹夹有子弹
        else
        {
            // Spends one round, writes magazine/reserve and starts easing the fill toward the new
            // ratio; 29 of 30 targets about 0.967.
            _smallCapasity--;
            capacityText.GetComponent<Text>().text = _smallCapasity + "/" + _bigCapasity;
            //扣去子弹，填充子弹图片
            ForLerpCapImgValue((float)_smallCapasity / _helpCapasity);

            //播放射击声音
            AudioManager.Instance.PlayAudioEffect(ShotSound);
            //枪口特效
            if (_gunPosEffect!=null)
            {
                _gunPosEffect.Play();
            }
            else
            {
                Debug.LogError("特效是空的");
            }
            
            //实例化子弹
            StartCoroutine(ForGunShake());
            CloneBullet();
        }
    }

    #region 克隆子弹并发射
    protected virtual void CloneBullet()
    {
        // The bullet prefab is cached again only when the weapon type differs from the last cached
        // one; all four listed types build the same path from BulletPath.
        if (_gunType != _Type)
        {
            switch (_Type)
            {
                case WeaponEnum.NullWeapon:
                    break;
                case WeaponEnum.BaseWeapon:
                    if (_bulletGo == null)
                    {
                        _bulletGo = Resources.Load<GameObject>("Prefabs/GameObject/Bullet/" + BulletPath);
                    }
                    break;
                case WeaponEnum.MainWeapon:
                    if (_bulletGo == null)
                    {
                        _bulletGo = Resources.Load<GameObject>("Prefabs/GameObject/Bullet/" + BulletPath);
                    }
                    break;
                case WeaponEnum.RocketWeapon:
                    if (_bulletGo == null)
                    {
                        _bulletGo = Resources.Load<GameObject>("Prefabs/GameObject/Bullet/" + BulletPath);
                    }
                    break;
                case WeaponEnum.HeavyWeapon:
                    if (_bulletGo == null)
                    {
                        _bulletGo = Resources.Load<GameObject>("Prefabs/GameObject/Bullet/" + BulletPath);
                    }
                    break;
                default:
                    break;
            }
            _gunType = _Type;
        }

        // The muzzle transform is looked up again on every shot.
        _gunPos = transform.Find("Model/GunPos");

        //克隆子弹的方法
        Vector3 vec = ForFriePos(_Type) - _gunPos.position;
        // The bullet is turned so its forward axis points from the muzzle to the aim point;
        // ForFriePos is called without spread, so shots go to the screen-centre hit point.
        Quaternion qua = Quaternion.FromToRotation(Vector3.forward, vec);
        GameObject mainObj = Resources.Load<GameObject>("Prefabs/GameObject/Bullet/" + BulletPath);
        GameObject go = Instantiate(mainObj, _gunPos.position, qua);
        // Heavy-weapon bullets are handed to HeavyCurve with the aim point and 70; other bullets
        // get an immediate velocity change of Force along the aim direction, which needs a
        // Rigidbody on the prefab.
        if (Type == WeaponEnum.HeavyWeapon.ToString())
        {
            HeavyCurve.Instance.HeavyFrie(go.transform, ForFriePos(_Type), 70);
        }
        else
        {
            go.GetComponent<Rigidbody>().AddForce(float.Parse(Force) * 1 * vec.normalized, ForceMode.VelocityChange);
        }
        
        // The bullet's BulletBase gets this weapon's ID, so the prefab must carry that component.
        go.GetComponent<BulletBase>().ID = ID;
    }

    /// <summary>
    /// 射击时 机枪抖动效果
    /// </summary>
    protected virtual IEnumerator ForGunShake()
    {
        // The default only waits one frame; subclasses override it for a firing shake.
        yield return null;
    }

    /// <summary>
    /// 摄像头Pos微微的抖动
    /// </summary>
    protected virtual void ForCameraPosShake()
    {
        // Offsets the camera's pitch by -0.6 degrees and its yaw by a random amount within ±0.1
        // over 0.1 s, then tweens to pitch +0.2 and the opposite yaw, both relative to the
        // starting angles.
        float vecY = Random.Range(-0.1f, 0.1f);
        Vector3 vecRote = new Vector3(Camera.main.transform.localEulerAngles.x, Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z);
        Camera.main.transform.DOLocalRotate(new Vector3(vecRote.x - 0.6f, vecRote.y + vecY, vecRote.z), 0.1f).OnComplete(() =>
         {
             Camera.main.transform.DOLocalRotate(new Vector3(vecRote.x + 0.2f, vecRote.y - vecY, vecRote.z), 0.1f);
         });

    }

    /// <summary>
    /// _bulletVecX is the spread radius in screen pixels, and _bulletExcursionIndex is the
    /// countdown that ForFriePos decrements before applying spread.
    /// </summary>
    private float _bulletVecX = 50;
    private float _bulletExcursionIndex = 5;
    private float _bulletExcursionTime = 0.2f;

    private void ForRangePosResume()
    {
        // The first call sets the window start to now, so elapsed time is 0 and within the window;
        // the countdown becomes 0, the decrement in ForFriePos drops it below zero, and even the
        // first shot gets spread. After the window passes, the countdown resets to 5 and the
        // window restarts.
        if (_oldTimer == 0)
        {
            _oldTimer = Time.time;
        }
        float _nowTimer = Time.time;
        if ((_nowTimer - _oldTimer) <= _BulletExcursionTimer)
        {
            _bulletExcursionIndex = 0;
        }
        else
        {
            _bulletExcursionIndex = 5;
            _oldTimer = Time.time;
        }
    }
    #endregion

    /// <summary>
    /// Countdown for the 0.2-second aim check in FixedUpdate.
    /// </summary>
    private float fixTimer = 0.2f;


    /// <summary>
    /// 返回最终淡能够发射到哪里
    /// </summary>
    /// <returns>The fire position.</returns>
    /// <param name="type">Type.这个type是给重型武器的抛物线方法调用的</param>
    public virtual Vector3 ForFriePos(WeaponEnum type = WeaponEnum.NullWeapon,bool _isCanRan=false)
    {
        // Without _isCanRan the sample point is the exact screen centre; with it, a random offset
        // inside a circle of radius _bulletVecX pixels is added once the countdown reaches zero.
        Vector2 samplingPos;

        if (_isCanRan)
        {
            //随着不断射击，抖动会愈加大
            ForRangePosResume();

            _bulletExcursionIndex--;
            if (_bulletExcursionIndex <= 0)
            {
                Vector2 ranPos = Random.insideUnitCircle * _bulletVecX;
                samplingPos = new Vector2(Screen.width / 2f + ranPos.x, Screen.height / 2f + ranPos.y);
            }
            else
            {
                samplingPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
            }
        }
        else
        {
            samplingPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
        }
        //屏幕中心与相机的射线
        Ray ray = Camera.main.ScreenPointToRay(samplingPos);
        RaycastHit hit;

        //碰撞到东西后返回东西的坐标
        if (Physics.Raycast(ray, out hit, 300))
        {
            // For a heavy weapon aimed at an Enemy, the returned point is lowered by 4.6 units.
            if (hit.collider.tag=="Enemy"&&type == WeaponEnum.HeavyWeapon)
            {
                hit.point = new Vector3(hit.point.x, hit.point.y - 4.6f, hit.point.z);
            }
            return hit.point;
        }
        Debug.LogError("这里不可以走，必须击中东西");
        //不该到达
        // Should nothing be hit, the aim point is 300 units along the ray.
        return ray.origin + ray.direction * 300;
    }

    protected virtual void FixedUpdate()
    {
        // The fill easing runs per fixed step, so its speed follows the physics rate rather than
        // the frame rate.
        if (_isCanLerp)
        {
            IsCanLerp();
        }

        // Every 0.2 s of fixed time, one centre raycast of up to 300 units sets the event value; a
        // miss raises nothing, so listeners keep their last state.
        fixTimer -= Time.fixedDeltaTime;
        if (fixTimer<=0)
        {
            fixTimer = 0.2f;
            Vector2 samplingPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
            //屏幕中心与相机的射线
            Ray ray = Camera.main.ScreenPointToRay(samplingPos);
            RaycastHit hit;
            //碰撞到东西后返回东西的坐标
            if (Physics.Raycast(ray, out hit, 300))
            {
                if (hit.collider.tag=="Enemy")
                {
                    ForEventRedColor(true);
                }
                else
                {
                    ForEventRedColor(false);
                }
            }
        }
    }


}
