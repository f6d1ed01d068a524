/*
 * Gives one spawned enemy its whole life: it loads its stats a frame after spawning, falls onto
 * the plane with a temporary Rigidbody, then moves by NavMeshAgent in a cycle of random runs and
 * attacks until its health runs out. Each attack runs in order: ForAttack, then ForAttackTimer
 * after the attack clip, then RandomMove after the stand clip. A run that ends near its target
 * picks the next attack or move at random. ForBeHurtHp, ShowHp and ForDeath take damage and report
 * kills to GameComingBase.Current. The For… event methods are called by animation events, and most
 * of them do nothing until the enemy has landed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.AI;
using Random = UnityEngine.Random;
using DG.Tweening;

    
public class EnemyBase : MonoBehaviour
{
    public string ID;
    public string Type;
    public string Name;
    public string Price;
    public string Defense;
    public string Attack;
    public string AttackTimer;
    public string Speed;
    public string Mass;
    public string AttackTime;
    public string Level;
    public string Message;
    public string Hp;
    public string Path;
    public string PicPath;
    public string AttackDistance;

    public string BornEff;
    public string DeadEff;
    public string BeHurtEff;
    public string BornSound;
    public string AttackSound;
    public string BeHurtSound;
    public string DeadSound;
    public string BornHeight;

    /// <summary>
    /// Parsed from the Type string once data is loaded; Update compares it with _myType to decide
    /// whether an enemy that has not landed yet may run its logic.
    /// </summary>
    protected EnemyEnum _Type;
    protected EnemyEnum _myType;
    private float _oldDefense;
    /// <summary>
    /// Starting health, kept as the denominator of the health bar, so the fill is current Hp
    /// divided by this.
    /// </summary>
    public float hpOld = 0f;
    public string cloneID;
    protected Animator animator;
    private float helpAttackDistance;

    private Vector3 playerPos;
    //枪口
    private Transform _gunPos;

    //枪口特效
    private ParticleSystem _gunPosEffect;

    //子弹的路径
    public string bulletPath;

    //直接派生子弹
    protected GameObject myBullet;

    protected NavMeshAgent _agent;
   
    private float alpha = 30;
    private int helpRandomMover;
    /// <summary>
    /// helpRandomMover goes from 0 to 1 on the first approach to the camera and is never reset, so
    /// that first forced attack happens once.
    /// </summary>
    private int helpAttack;
    private float _attackTimer;
    private float helpSaveTimer;
    protected EnemyState _enemyState;

    /// <summary>
    /// Stays 0 while alive; ForDeath raises it, and the coroutines check it to do nothing once the
    /// enemy is dying.
    /// </summary>
    private int deathIndex;

    private List<Transform> tranPos;
    private float distance;
    private float tempDis;
    private int supplyIndex;

    /// <summary>
    /// Stats are stored as strings from the database and parsed on every read.
    /// </summary>
    private float _Hp
    {
        get
        {
            return float.Parse(Hp);
        }
    }

    private float _Defense
    {
        get
        {
            return float.Parse(Defense);
        }
        // Writes the new defense back into the Defense string that the getter parses.
        set
        {
            float temp = float.Parse(Defense);
            Defense = value.ToString();
        }
    }

    protected float _Attack
    {
        get
        {
            return float.Parse(Attack);
        }
    }

    private Vector3 vecTarget;
    private bool isCanFindPath = false;

    /// <summary>
    /// Adds a "ModelTest" child 1 unit above the pivot, and the death handler drops supply boxes at
    /// that point.
    /// </summary>
    protected virtual void Awake()
    {
        //把模型扔到TEST里面
        GameObject go = new GameObject("ModelTest");
        go.transform.SetParent(this.transform);
        go.transform.localPosition = new Vector3(0, 1, 0);

        // Awake runs inside Instantiate, before GameComingBase.ReturnEnemy sets cloneID, so the
        // coroutine waits a frame and rereads cloneID instead of using this argument.
        StartCoroutine(ForReadMySqlite(cloneID));
        animator = GetComponent<Animator>();
        _gunPos = transform.Find("GunPos");
        //找到任何子物体上的粒子系统
        _gunPosEffect = _gunPos.GetComponentInChildren<ParticleSystem>();
        playerPos = CubePlayer.Instance.transform.position;
        _enemyState = EnemyState.Run;
        tranPos = new List<Transform>();
        // Needs scene objects Plane/Pos/Pos1 to Pos5 to exist, or Find returns null and this
        // throws.
        for (int i = 1; i <= 5; i++)
        {
            tranPos.Add(GameObject.Find("Plane/Pos/Pos" + (i)).transform);
        }
    }

    /// <summary>
    /// Waits one frame before adding the Rigidbody, so the enemy first falls from the BornHeight
    /// set by the data load.
    /// </summary>
    IEnumerator AddComponent()
    {
        yield return null;
        gameObject.AddComponent<Rigidbody>();
        gameObject.GetComponent<Rigidbody>().drag = 2;
    }

    /// <summary>
    /// Landing swaps physics for navigation: the Rigidbody is removed and a NavMeshAgent is added,
    /// given its speed and sent toward the camera.
    /// </summary>
    public virtual void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Plane")
        {
            Rigidbody rig = GetComponent<Rigidbody>();
            //碰撞到地板后，就删了刚体组件加导航组件
            if (rig != null)
            {
                Destroy(GetComponent<Rigidbody>());
            }
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            if (agent == null)
            {
                _agent = gameObject.AddComponent<NavMeshAgent>();
            }
            _agent.speed = float.Parse(Speed);
            _agent.SetDestination(Camera.main.transform.position);
            InvokeRepeating("ResumeTarget", 0, 2.2f);

            // Setting this flag turns on the animation-event handlers and Update's full logic.
            isCanFindPath = true;
        }
    }

    /// <summary>
    /// The two factors reduce to atk·100/(100+D·(1−atkDef)); e.g. atk 40, D 100, atkDef 0.5: b 0.5,
    /// d 200/150, 53.33·0.5 ≈ 26.67 damage.
    /// </summary>
    public virtual void ForBeHurtHp(float atk,float atkDef, WeaponEnum weaponType)
    {
        //玩家攻击为攻击敌人的
        float b = _Defense / (100 + _Defense);

        float d = (100 + _Defense) / (100 + _Defense * (1 - atkDef));

        //敌人伤血 = 玩家攻击*（1-防御减免百分比）
        float _tempBeHurtHp = atk * d;
        float _counteractInjury = _tempBeHurtHp * (1 - b);
        float temp = _Hp - _counteractInjury;
        Hp = temp.ToString();
        //显示出扣血的血量
        ForChangeHpImage(temp, hpOld, weaponType);
    }

    private void ForChangeHpImage(float currentHp ,float hp, WeaponEnum weaponType)
    {
        ShowHp(currentHp, hp, weaponType);
    }

    private void ShowHp(float currentHp, float hp, WeaponEnum weaponType)
    {
        GameObject go = transform.Find("EnemyCanvas/HpImage").gameObject;
        GameObject hpImage = transform.Find("EnemyCanvas/HpImage/Hp").gameObject;
        go.SetActive(true);
        // Image clamps fillAmount to 0..1, so any health at or below zero gives 0 and triggers
        // death; e.g. 30 of hpOld 120 fills 0.25.
        hpImage.GetComponent<Image>().fillAmount = (currentHp / hpOld);
        if (hpImage.GetComponent<Image>().fillAmount <= 0)
        {
            ForDeath(weaponType);
        }
        else
        {
            if (_Type == EnemyEnum.BananaEnemy)
            {
                StartCoroutine(HelpBananaFlyBeHurt());
            }
            animator.SetBool("IsBeHurt", true);
        }
    }

    /// <summary>
    /// Swaps the flying animation for the flying-hurt one for 0.8 s, then restores it.
    /// </summary>
    IEnumerator HelpBananaFlyBeHurt()
    {
        animator.SetBool("IsFly", false);
        animator.SetBool("IsFlyBeHurt", true);
        yield return new WaitForSeconds(0.8f);
        animator.SetBool("IsFlyBeHurt", false);
        animator.SetBool("IsFly", true);
    }

    private void ForDeath(WeaponEnum weaponType)
    {
        Debug.LogError("我被杀死了，枪的类型是" + weaponType + "*-----------------");
        // The deathIndex guard makes death run once, even if later hits bring health further below
        // zero.
        if (deathIndex == 0)
        {
            if (_agent != null)
            {
                _agent.Stop();
            }
            animator.SetTrigger("IsNorMalDeath");
            // A pending ForAttackTimer or RandomMove would make the dying enemy stand up and walk.
            CancelInvoke();
            _enemyState = EnemyState.Death;
            deathIndex++;
            //每次死亡，保存武器的信息
            GameComingBase.Current.ForShowEnemyProgress();
            WeaponKilledData.Instance.ForSaveKilledData(weaponType, ID);

            // The object lives 0.2 s past the "death" clip so the animation and its death event
            // can finish.
            float clipLength = AnimatorTools.Instance.GetClipLength(animator,"death");
            Destroy(gameObject, clipLength + 0.2f);
        }
    }

    protected virtual IEnumerator ForReadMySqlite(string enemyID)
    {
        yield return null;
        // Level-wide multipliers read as strings; e.g. base Defense 50 with defense alpha 1.2
        // becomes 60.
        float atkAlpha = float.Parse(MediatorTools.Instance.EnemyAttackAlpha);
        float defAlpha = float.Parse(MediatorTools.Instance.EnemyDefenseAlpha);
        enemyID = cloneID;
        Dictionary<string, List<string>> enemyDic = Model.Instance.ReadEnemyData(enemyID);
        // Each row is read by fixed column index, and column 8 is not read.
        ID = enemyDic[enemyID][0];
        Type = enemyDic[enemyID][1];
        Name = enemyDic[enemyID][2];
        Hp = enemyDic[enemyID][3];
        Defense = enemyDic[enemyID][4];
        //计算防御
        float tempDef = float.Parse(Defense) * defAlpha;
        Defense = tempDef.ToString();

        Attack = enemyDic[enemyID][5];
        //计算攻击
        float tempAtk = float.Parse(Attack) * atkAlpha;
        Attack = tempAtk.ToString();

        AttackTime = enemyDic[enemyID][6];
        AttackTimer = enemyDic[enemyID][7];
        Path = enemyDic[enemyID][9];
        Message = enemyDic[enemyID][10];
        Speed = enemyDic[enemyID][11];
        AttackDistance = enemyDic[enemyID][12];

        BornEff = enemyDic[enemyID][13];
        DeadEff = enemyDic[enemyID][14];
        BeHurtEff = enemyDic[enemyID][15];
        BornSound = enemyDic[enemyID][16];
        AttackSound = enemyDic[enemyID][17];
        BeHurtSound = enemyDic[enemyID][18];
        DeadSound = enemyDic[enemyID][19];
        BornHeight = enemyDic[enemyID][20];

        hpOld = float.Parse(Hp);
        helpAttackDistance = float.Parse(AttackDistance);
        _attackTimer = float.Parse(AttackTimer); 
        Vector3 temp = this.transform.position;
        // Keeps x and z from the spawn point and moves the enemy to its data-defined height.
        this.transform.position = new Vector3(temp.x, float.Parse(BornHeight), temp.z);
        _oldDefense = float.Parse(Defense);
        // Throws if the Type text is not an EnemyEnum member name.
        _Type = (EnemyEnum)Enum.Parse(typeof(EnemyEnum), Type);
    }

    protected virtual void Start()
    {
        StartCoroutine(AddComponent());
    }

    private void ResumeAttack()
    {
        helpAttack = 0;
    }

    private void ResumeTarget()
    {
    }

    private Vector3 target = new Vector3(0, -30, 0);
    private float saveTimer = 3;
    private float timer = 1f;
    private float htimer = 1;
    private int index = -1;

    /// <summary>
    /// Update only acts on distances: the camera distance triggers the first attack, and the
    /// distance to the random target decides when a run is over.
    /// </summary>
    protected virtual void Update()
    {
        if (!isCanFindPath)
        {
            if (_Type != _myType)
            {
                return;
            }
        }
        // Within half the attack distance of the camera, the first attack fires once; e.g.
        // AttackDistance 40 triggers at 20 units.
        if (Vector3.Distance(Camera.main.transform.position, this.transform.position) <= (helpAttackDistance / 2))
        {
            if (helpRandomMover == 0)
            {
                helpRandomMover++;
                ForAttack();
            }
        }
        // htimer is set exactly back to timer when it runs out, so this equality holds about once
        // per second while running, and on the very first frame.
        if (htimer == timer && _enemyState == EnemyState.Run)
        {
            if (helpRandomMover != 0)
            {
                float curDis = Vector3.Distance(this.transform.position, target);
                // index flips from −1 to 1, so tempDis records the distance to target only once
                // for the whole life of the enemy.
                if (index == -1)
                {
                    tempDis = Vector3.Distance(this.transform.position, target);
                    index *= -1;
                }
                // The next action is picked while the current distance to target has not grown
                // more than 1 unit past that first recorded distance.
                if (curDis - tempDis <= 1f)
                {
                    HelpReachTarget();
                }
            }
        }
        if (_enemyState == EnemyState.Run)
        {
            htimer -= Time.deltaTime;
            if (htimer <= 0)
            {
                htimer = timer;
            }
        }

        // Arriving within 1 unit of the random target while running picks the next action; standing
        // there while turning or attacking picks nothing. Either way the rest of this frame is skipped.
        if (Vector3.Distance(this.transform.position, target) <= 1 && helpRandomMover != 0)
        {
            if (_enemyState == EnemyState.Run)
                HelpReachTarget();
            return;
        }
			
        if (Vector3.Distance(this.transform.position, target) <= 1)
        {
            if (helpAttack == 0)
            {
                if (helpRandomMover != 0)
                {
                    if (_enemyState != EnemyState.Rote || _enemyState != EnemyState.Attack)
                    {
                        helpAttack++;
                        ForAttack();
                    }
                }
            }
        }
    }
    
    private void LateUpdate()
    {
        vecTarget = this.transform.position;
    }

    /// <summary>
    /// Random.Range on ints excludes the upper bound, so values 0–3 come out: 0 or 1 attacks, 2 or
    /// 3 moves, 50% each.
    /// </summary>
    void HelpReachTarget()
    {
        int index = Random.Range(0, 4);
        if (index <= 1)
        {
            ForAttack();
        }
        else
        {
            RandomMove();
        }
    }


    /// <summary>
    /// Ignored while turning or attacking, so a pending Invoke from ForAttackTimer cannot cut an
    /// attack short.
    /// </summary>
    private void RandomMove()
    {
        if (_enemyState == EnemyState.Attack || _enemyState == EnemyState.Rote)
        {
            return;
        }
        int helpIndex = Random.Range(0, 2);
        int index = 1;
        if (helpIndex == 0)
        {
            index = 1;
        }
        else
        {
            index = -1;
        }
        helpAttack = 0;
        // The move is along world x only; e.g. from x 5 with side −1 and offset 15, the target is
        // x −10.
        float x = Random.Range(12f, 22f) * index;
        Vector3 temp = this.transform.position;
        target = new Vector3(temp.x + x, temp.y, temp.z);
        _agent.Resume();
        _agent.SetDestination(target);
        animator.SetBool("IsAttack", false);
        animator.SetBool("IsStand", false);
        animator.SetBool("IsRun", true);

        _enemyState = EnemyState.Run;
    }

    /// <summary>
    /// The enemy first stops and turns toward the player over 1 s in the Rote state; only when the
    /// tween completes does the attack animation start.
    /// </summary>
    private void ForAttack()
    {
       if(_agent != null)
        {
            _agent.Stop();
        }
        _enemyState = EnemyState.Rote;
        transform.DOLookAt(Player.Instance.transform.position, 1f).OnComplete(()=> {
            float atkClipLength = AnimatorTools.Instance.GetClipLength(animator, "atk");
            animator.SetBool("IsAttack", true);
            _enemyState = EnemyState.Attack;
            // With the default false argument the base class leaves defense unchanged; subclasses
            // can override it to weaken defense during attacks.
            EnemyDefAlphaTrue();
            animator.SetBool("IsStand", false);
            _agent.Stop();
            // The wait scales the attack clip by AttackTimer; e.g. a 1.5 s clip and AttackTimer 2
            // give 2.88 s before ForAttackTimer.
            Invoke("ForAttackTimer", (atkClipLength * _attackTimer-.12f));
        });
    }

    protected virtual void EnemyDefAlphaTrue(bool isChg = false)
    {
        if (isChg)
        {
            // Divides the stored defense by alpha (30); e.g. 60 becomes 2. EnemyDefAlphaFalse
            // restores the stored value.
            _Defense = _oldDefense / alpha;
        }
    }

    protected virtual void EnemyDefAlphaFalse(bool isChg = false)
    {
        if (isChg)
        {
            _Defense = _oldDefense;
        }
    }

    protected virtual void TestAlpha(bool boo = false)
    {
        if (boo) {
            Debug.LogError("父亲++");
        }
    }

    /// <summary>
    /// Ends an attack: the enemy goes to Idle with its defense restored, and RandomMove is queued
    /// after the stand clip, which closes the attack–move loop.
    /// </summary>
    private void ForAttackTimer()
    {
        animator.SetBool("IsAttack", false);
        animator.SetBool("IsStand", true);
        _enemyState = EnemyState.Idle;
        EnemyDefAlphaFalse();
        float standTime = AnimatorTools.Instance.GetClipLength(animator, "stand");
        Invoke("RandomMove",standTime);
    }

    /// <summary>
    /// Tints every material of every skinned mesh; each pass waits 2 s and restarts itself with
    /// false, so red reverts to white, and this repeats until death.
    /// </summary>
    public IEnumerator ColorRed(bool isRedColor)
    {
        yield return null;
        if (deathIndex == 0)
        {
            Color color;
            if (isRedColor)
            {
                color = Color.red;
            }
            else
            {
                color = Color.white;
            }
            SkinnedMeshRenderer[] skins = this.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer item in skins)
            {
                foreach (Material Mitem in item.materials)
                {
                    Mitem.color = color;
                }
            }
            yield return new WaitForSeconds(2f);
            if (deathIndex == 0)
            {
                // Started by name so that StopCoroutine("ColorRed") in the death handler can end
                // the chain.
                StartCoroutine("ColorRed", false);
            }
        }
    }


    protected virtual Vector3 EnemyFrie()
    {
        if (_gunPosEffect != null)
        {
            _gunPosEffect.Play();
        }

        GameObject bullet = GameObject.Instantiate(this.myBullet, _gunPos.position, Quaternion.identity);

        // Integer ranges exclude the maximum: x and y offsets are −10..9, and z is 5..9 in front
        // of the camera.
        int x = Random.Range(-10, 10);
        int y = Random.Range(-10, 10);
        int z = Random.Range(5, 10);

        Vector3 vec = new Vector3(Camera.main.transform.position.x + x, Camera.main.transform.position.y + y, Camera.main.transform.position.z + z);
        Vector3 fitVec = vec - _gunPos.position;
        
        if (this.Type == "CocoEnemy")
        {
            CocoCurve.Instance.CocoFrie(bullet.transform, vec, 60f);
        }
        else
        {
            // Non-Coco bullets get an instant velocity of 200 toward the aim point and are removed
            // after 1.4 s whether or not they hit.
            bullet.GetComponent<Rigidbody>().AddForce((fitVec).normalized * 200f, ForceMode.VelocityChange);
            Destroy(bullet, 1.4f);
        }

        // Whether the player takes damage is a separate 50% roll, made no matter where the bullet
        // goes.
        switch (Random.Range(0, 2))
        {
            case 0:
                if (this.Type == "CocoEnemy")
                {
                    DOTween.Goto("CameraShake", 0, true);
                }
                Player.Instance.BeHurt(_Attack);
                break;
            case 1:
                break;
        }

        // Returns the direction before it is normalized, from the gun to the aim point.
        return fitVec;
    }

    /// <summary>
    /// Called by the attack animation at its firing frame.
    /// </summary>
    public void ForAnimatorAttackEvent()
    {
        if (!isCanFindPath)
            return;
        _agent.Stop();
        EnemyFrie();
    }

    public void ForAnimatorRunEvent()
    {
        _enemyState = EnemyState.Run;
        if (!isCanFindPath)
        {
            return;
        }
    }

    /// <summary>
    /// Runs from the hurt animation: it plays the sound, pauses the agent and shows the HpFollow
    /// bar; BeHurtOver undoes both after 0.4 s.
    /// </summary>
    public void ForAnimatorBeHurtEvent()
    {
        if (!isCanFindPath)
            return;
        if (deathIndex != 0)
        {
            return;
        }
        AudioManager.Instance.PlayAudioEffect(BeHurtSound);
        _agent.Stop();
        animator.SetBool("IsBeHurt", false);
        GetComponent<HpFollow>().recTransform.gameObject.SetActive(true);
        StartCoroutine(BeHurtOver());
    }

    public IEnumerator BeHurtOver()
    {
        yield return new WaitForSeconds(0.4f);
        if (this.gameObject != null)
        {
            // A death within these 0.4 s stopped the agent for good.
            if (deathIndex == 0)
                _agent.Resume();
            GetComponent<HpFollow>().recTransform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the death animation, so it runs after ForDeath has already stopped the agent and
    /// cancelled Invokes.
    /// </summary>
    protected virtual void ForAnimatorDeathEvent()
    {
        if (!isCanFindPath)
            return;
        Player.Instance.killNum++;
        //删除刚体组件以及碰撞体组件，避免再发生碰撞
        Rigidbody rig = this.transform.GetComponent<Rigidbody>();
        if (rig != null)
        {
            Destroy(rig);
        }
        BoxCollider box = this.transform.GetComponent<BoxCollider>();
        if (box != null)
        {
            Destroy(box);
        }
        int enemyID = int.Parse(ID);
        // Enemies with numeric IDs of 2000 or more drop one health supply box; supplyIndex keeps
        // it to one even if the event fires again.
        if (enemyID >= 2000 && supplyIndex == 0)
        {
            GameObject supplyPrefab = Resources.Load<GameObject>("Prefabs/GameObject/SupplyBox/SupplyHpBox_01");

            GameObject supplyBox = GameObject.Instantiate(supplyPrefab);
            supplyBox.transform.position = this.transform.Find("ModelTest").position;
            supplyIndex++;
        }
        AudioManager.Instance.PlayAudioEffect(DeadSound);
        // Tomato enemies spawn no death particle; all others get theirs at 3× scale and handed to
        // DeathTools.
        if (Type != "TomatoEnemy")
        {
            ParticleSystem par = Resources.Load<ParticleSystem>("Prefabs/Effect/DeathEff/" + DeadEff);
            ParticleSystem par01 = GameObject.Instantiate<ParticleSystem>(par);
            par01.transform.localScale = Vector3.one * 3f;
            par01.transform.position = this.transform.position;
            par01.Play();
            DeathTools.Instance.ForDeath(par01.gameObject);
        }
        _agent.Stop();
        // Stops the ColorRed chain and BeHurtOver so no tint or agent resume runs on the corpse.
        StopAllCoroutines();
        StopCoroutine("ColorRed");
    }
}
