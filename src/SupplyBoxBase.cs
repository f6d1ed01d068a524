/*
 * A pickup box. After spawning it turns its box collider off for 0.1 s and its sphere collider off
 * for 0.2 s. One frame later it parses its Type string into a SupplyBoxEnum and sets a fixed
 * supply amount of 30 and a lifetime of 8 seconds. The first trigger contact with an object tagged
 * Bullet grants the matching reward through message and award UI calls, then schedules destruction
 * one second later. Contact with an object tagged Plane schedules destruction after the lifetime
 * instead.
 */
using UnityEngine;
using System.Collections;

public class SupplyBoxBase : MonoBehaviour
{
    public string ID;
    public string Type;
    public string Name;
    public string Message;
    public string SupplyNum;
    public string SurvivalTime;

    public SupplyBoxEnum supplyBoxType;

    public int awardIndex;

    public int _supplyNum;
    public float _survivalTime;

    protected virtual void Awake()
    {
        // Both colliders must be on this object, since the toggle coroutines below use them
        // directly.
        boxCollider = transform.GetComponent<BoxCollider>();
        sphereCollider = transform.GetComponent<SphereCollider>();

        StartCoroutine(ForInitializeSqlite());
        StartCoroutine(TestBox());
        StartCoroutine(TestSphere());
    }

    private BoxCollider boxCollider;
    private SphereCollider sphereCollider;

    private IEnumerator TestBox()
    {
        boxCollider.enabled = false;
        yield return new WaitForSeconds(0.1f);
        boxCollider.enabled = true;
    }

    private IEnumerator TestSphere()
    {
        sphereCollider.enabled = false;
        yield return new WaitForSeconds(0.2f);
        sphereCollider.enabled = true;
    }

    private IEnumerator ForInitializeSqlite()
    {
        yield return null;
        // Type must hold the name of a SupplyBoxEnum member by now or Enum.Parse throws; the
        // amount and lifetime are fixed values here, not taken from the SupplyNum and SurvivalTime
        // strings.
        supplyBoxType = (SupplyBoxEnum)System.Enum.Parse(typeof(SupplyBoxEnum), Type);
        _supplyNum = 30;
        _survivalTime = 8f;
    }


    protected virtual void OnTriggerEnter(Collider col)
    {
        // awardIndex works as a once-only flag: it starts at 0 and rises after the first bullet
        // hit, so later bullets grant nothing.
        if (col.tag == "Bullet"&&awardIndex == 0)
        {
            StartAward();
            awardIndex++;
        }
        if (col.tag == "Plane")
        {
            Destroy(this.gameObject, _survivalTime);
        }
    }

    private void StartAward()
    {
        // Only the HP box opens the award panel with the amount; the bullet case shows text, the
        // kill-all case only logs, and every case then reaches ShowEffect.
        switch (supplyBoxType)
        {
            case SupplyBoxEnum.SupplyBulletBox:
                MessageTool.ShowMessage("给猪脚奖励子弹~", ColorType.White, 0.5f, 1);
                Debug.LogError("给猪脚补给 子弹的奖励....");
                break;
            case SupplyBoxEnum.SupplyHpBox:
                //显示血量
                ShowAwardText.Instance.ShowAwardUI(supplyBoxType, _supplyNum);
                MessageTool.ShowMessage("血量增加" + _supplyNum, ColorType.White, 0.5f, 1);
                Debug.LogError("给猪脚补给 血量的奖励....");
                break;
            case SupplyBoxEnum.SupplyKilledAllBox:
                Debug.LogError("给猪脚补给 充钱大招....");
                break;
            default:
                break;
        }
        ShowEffect();
    }

    private void ShowEffect()
    {
        // The one-second delay leaves time for the effect before the box is removed.
        Destroy(this.gameObject, 1f);
        Debug.LogError("播放礼花特效...后盒子自己销毁");
    }

}
