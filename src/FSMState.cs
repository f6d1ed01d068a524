using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态机中的状态
/// 每个状态记录 转换条件 对应 要去的状态
/// </summary>
public abstract class FSMState
{
    protected StateID stateID;
    public StateID ID { get { return stateID; } }

    protected FSMSystem fsm;

    /// <summary>
    /// 转换条件 对应 状态id
    /// </summary>
    protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();

    public FSMState(FSMSystem fsm)
    {
        this.fsm = fsm;
    }

    /// <summary>
    /// 添加转换条件
    /// </summary>
    public void AddTransition(Transition trans, StateID id)
    {
        map[trans] = id;
    }

    /// <summary>
    /// 根据转换条件得到要去的状态，没有就是 NullStateID
    /// </summary>
    public StateID GetOutputState(Transition trans)
    {
        StateID id;
        if (map.TryGetValue(trans, out id))
        {
            return id;
        }
        return StateID.NullStateID;
    }

    /// <summary>
    /// 当前状态下的行为
    /// </summary>
    public abstract void Act(GameObject npc);

    /// <summary>
    /// 检测是否需要转换状态
    /// </summary>
    public abstract void Reason(GameObject npc);
}
