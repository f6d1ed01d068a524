/*
 * Acts as a projectile that destroys itself after eight seconds and, one frame after Awake, copies
 * its stats from MediatorTools, then loads its hit effect and parses its weapon type. Its first
 * trigger contact with anything not tagged Bullet is the only one handled. It damages an Enemy,
 * spawns the effect unless the other object is tagged WallCube, plays any boom sound and destroys
 * itself. Stats are kept as strings and parsed to floats only when read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    public string ID;
    public string Type;
    public string Name;
    public string Price;
    public string Power;
    public string Level;
    public string Attack;
    public string AttackDefense;
    public string Message;
    public string EffectPath;
    public string Capasity;
    public string Path;
    public string PicPath;
    public string Mass;
    public string BoomSound;
    /// <summary>
    /// 特效
    /// </summary>
    protected GameObject effectGo;
    protected WeaponEnum _weaponType;

    /// <summary>
    /// 保证销毁只进行一次的判断
    /// </summary>
    protected int helpDestroyIndex = 0;

    /// <summary>
    /// Parses the Attack string on every read; it holds a value only once ForReadMySqlite has
    /// copied it.
    /// </summary>
    protected float _Attack
    {
        get
        {
            return float.Parse(Attack);
        }
    }

    protected float _AttackDefense
    {
        get
        {
            return float.Parse(AttackDefense);
        }
    }

    protected virtual void Awake()
    {
        // Lifetime cap, so a bullet that touches nothing is still removed after 8 seconds.
        Destroy(gameObject, 8);
        StartCoroutine(ForReadMySqlite());
    }
    
    protected virtual void OnTriggerEnter(Collider other)
    {
        //判断辅助值
        if(helpDestroyIndex != 0)
        {
            return;
        }
        if (other.tag == "Bullet")
        {
            return;
        }
        // Set after the Bullet check, so touching another bullet does not use up the single pass.
        helpDestroyIndex++;

        // WallCube contacts skip damage and the effect but still fall through to the sound and
        // destruction below.
        if (other.tag != "WallCube")
        {
            if (other.tag == "Enemy")
            {
                other.GetComponent<EnemyBase>().ForBeHurtHp(_Attack, _AttackDefense, _weaponType);
            }

            if(effectGo != null)
            {
                GameObject effect = Instantiate(effectGo, transform.position, Quaternion.identity);
                effect.GetComponent<ParticleSystem>().Play();
                DeathTools.Instance.ForDeath(effect, 1f);
            }
        }
        // A touch in the first frame comes before ForReadMySqlite has read the effect and sound.
        if (BoomSound != null)
            AudioManager.Instance.PlayAudioEffect(BoomSound);
        Destroy(gameObject);
    }

    protected virtual void OnTriggerExit(Collider other)
    {
    }

    protected virtual IEnumerator ForReadMySqlite()
    {
        // A plain value yielded from a Unity coroutine resumes it on the next frame, so the copy
        // runs one frame after Awake.
        yield return 1;

        ID = MediatorTools.Instance.bulletID;
        Type = MediatorTools.Instance.bulletType;
        Name = MediatorTools.Instance.bulletName;
        Price = MediatorTools.Instance.Price;
        Power = MediatorTools.Instance.Power;
        Level = MediatorTools.Instance.Level;
        Attack = MediatorTools.Instance.Attack;
        AttackDefense = MediatorTools.Instance.AttackDefense;
        Message = MediatorTools.Instance.Message;
        EffectPath = MediatorTools.Instance.EffectPath;
        BoomSound = MediatorTools.Instance.BoomSound;

        // If no prefab exists at this path, effectGo stays null and hits spawn no effect.
        effectGo = Resources.Load<GameObject>("Prefabs/Effect/Bullet/" + EffectPath);
        // Enum.Parse throws if Type does not name a WeaponEnum member.
        _weaponType = (WeaponEnum)Enum.Parse(typeof(WeaponEnum), Type);
    }
}
