/*
 * Cherry enemy that, while it is a big cherry and still has a split left, triggers a summon
 * animation every 20 seconds. Two animation events drive the split: one slows the animator and
 * stops the nav agent, and the other restores speed, spends the split and spawns three small
 * clones beside it. The clones get 100 HP and _isBigCherry false, so they never split again. Enemy
 * progress is then told about the three new enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 樱桃敌人
/// </summary>
public class CherryEnemy : EnemyBase
{
    public bool _isBigCherry = true;

    //标识自己的位置
    private int clonePosIndex = 1;
    //是否可以减少自己的分裂数量
    private int splitIndex = 1;
    //标识樱桃分裂生成的数量
    private int cloneNum = 3;
    //召唤倒计时
    private float summonTimer = 20f;
    private float helpSummonTimer;

    protected override void Awake()
    {
        _myType = EnemyEnum.CherryEnemy;

        bulletPath = "Prefabs/GameObject/Bullet/EnemyEasyBullet_01";

        base.Awake();

        myBullet = Resources.Load<GameObject>(bulletPath);
    }

    protected override Vector3 EnemyFrie()
    {
        base.EnemyFrie();
        return Vector3.one;
    }

    protected override void Update()
    {
        base.Update();

        if (!_isBigCherry)
            return;

        if (splitIndex <= 0)
            return;

        // Adds each frame's time, so the summon comes after summonTimer seconds at any frame rate.
        helpSummonTimer += Time.deltaTime;
        // The timer starts at 0, so the first summon comes 20 seconds after spawning and the timer
        // resets after each trigger. With splitIndex at 1, only one summon ever completes, because
        // the summon event drops it to 0.
        if (helpSummonTimer >= summonTimer)
        {
            StartCoroutine(ForSetBool());
            helpSummonTimer = 0;
        }
    }

    private IEnumerator ForSetBool()
    {
        // The bool stays true for one frame so the animator can take the transition, then it is
        // cleared so the summon does not fire again.
        animator.SetBool("IsSummon", true);
        yield return null;
        animator.SetBool("IsSummon", false);
    }

    /// <summary>
    /// 动画事件
    /// </summary>
    private void ForAnimatorSummonEvent()
    {
        //加快得到动画时间直接过渡
        animator.speed = 1;
        // Once splitIndex reaches 0, Update returns early and the summon timer stops running.
        splitIndex--;
        StartCoroutine(HelpSummonClone());
    }

    private void ForAnimatorStopAgentEvent()
    {
        //减少动画播放让其不显得突兀，让其播放蓄力攻击
        animator.speed = 0.3f;
        _agent.Stop();
    }

    /// <summary>
    /// 随机分裂出来的敌人
    /// </summary>
    IEnumerator HelpSummonClone()
    {
        yield return null;
        Debug.LogError("我召唤2只自己同类了");

        //使用for循环创建cloneNum个同类型怪物
        for (int i = 1; i <= cloneNum; i++)
        {
            GameObject clone = Clone(ID);
            clone.GetComponent<CherryEnemy>().Hp = "100";
            clone.GetComponent<CherryEnemy>()._isBigCherry = false;
            // Integer Random.Range excludes its upper bound, so the x offset is -4 to 3. The z
            // offset is 1, 3 and 5 for the three clones, which lines them up beside the parent.
            int ranIndex = Random.Range(-4, 4);
            clone.transform.position = new Vector3(this.transform.position.x + ranIndex, this.transform.position.y, this.transform.position.z + clonePosIndex);
            clonePosIndex = clonePosIndex + 2;
        }

        //重置敌人出生位置
        clonePosIndex = 1;
        GameComingBase.Current.ForShowEnemyProgress(cloneNum);
    }


    /// <summary>
    /// 克隆
    /// </summary>
    /// <param name="enemyID"></param>
    /// <returns></returns>
    private GameObject Clone(string enemyID)
    {
        // Single quotes in the ID are doubled before it goes into the SQL string literal; the
        // prefab loaded below always comes from the fixed SplitCherryEnemy path.
        string sql = "select Path from EnemyCfg where ID = '" + (enemyID ?? "").Replace("'", "''") + "'";
        List<string> strs = SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, sql);
        GameObject go = Resources.Load<GameObject>("Prefabs/GameObject/Enemy/SplitCherryEnemy");
        GameObject go2 = Instantiate<GameObject>(go);
        // Each clone records the ID passed in, which is the spawning enemy's ID.
        go2.transform.GetComponent<EnemyBase>().cloneID = enemyID;
        return go2;
    }
}
