/*
 * Keeps one machine's states keyed by StateID; the first state added becomes current, and
 * PerformTransition moves to the state that the current one maps a transition to.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态机
/// 保存所有状态，第一个添加的状态就是当前状态
/// </summary>
public class FSMSystem
{
    private Dictionary<StateID, FSMState> states = new Dictionary<StateID, FSMState>();

    private FSMState currentState;
    public FSMState CurrentState { get { return currentState; } }

    /// <summary>
    /// 添加状态
    /// </summary>
    public void AddState(FSMState state)
    {
        states[state.ID] = state;
        if (currentState == null)
        {
            currentState = state;
        }
    }

    /// <summary>
    /// 根据转换条件切换到对应的状态
    /// </summary>
    public void PerformTransition(Transition trans)
    {
        StateID id = currentState.GetOutputState(trans);
        // An unmapped transition gives NullStateID; unless a state was added under that ID, this
        // logs and leaves the current state as it was.
        if (!states.ContainsKey(id))
        {
            Debug.LogError("状态" + currentState.ID + "没有转换条件" + trans + "对应的状态");
            return;
        }
        currentState = states[id];
    }
}
