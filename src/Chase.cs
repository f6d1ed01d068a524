/*
 * FSM state that turns the NPC toward the object named PlayerCube and moves it forward at 2 units
 * per second. Each Reason check fires LostPlayer once the player is more than 6 units away. The
 * player is looked up by name only once, in the constructor.
 */
using UnityEngine;

public class Chase : FSMState
{
    private Transform playerTransform;

    public Chase(FSMSystem fsm) : base(fsm)
    {
        stateID = StateID.Chase;
        playerTransform = GameObject.Find("PlayerCube").transform;
    }
    public override void Act(GameObject npc)
    {
        Debug.Log("追逐中。。。");

        npc.transform.LookAt(playerTransform.position);
        npc.transform.Translate(Vector3.forward * 2 * Time.deltaTime);
    }

    public override void Reason(GameObject npc)
    {
        Debug.Log("追逐中，实时检测是否需要转换状态。。。s");
        if (Vector3.Distance(playerTransform.position, npc.transform.position) > 6)
        {
            fsm.PerformTransition(Transition.LostPlayer);
        }

    }
}
