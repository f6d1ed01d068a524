/*
 * FSM patrol state that walks the NPC at 3 units per second around the child transforms of the
 * object named Path, in hierarchy order. Reason fires SeePlayer once PlayerCube comes within 3
 * units.
 */
using UnityEngine;
using System.Collections.Generic;

public class Patrol : FSMState
{
    private List<Transform> pathList = new List<Transform>();
    private int index;
    private Transform playerTransform;
    public Patrol(FSMSystem fsm) : base(fsm)
    {
        stateID = StateID.Patrol;

        Transform pathTransform = GameObject.Find("Path").transform;
        Transform[] paths = pathTransform.GetComponentsInChildren<Transform>();

        foreach(Transform t in paths)
        {
            // GetComponentsInChildren includes the parent itself, so the parent is skipped to
            // leave only the waypoints.
            if (t!=pathTransform)
            {
                pathList.Add(t);
            }
        }

        playerTransform=GameObject.Find("PlayerCube").transform;
    }

    public override void Act(GameObject npc)
    {
        npc.transform.LookAt(pathList[index].position);
        npc.transform.Translate(Vector3.forward*Time.deltaTime*3);
        //如果离目标锚点近一些时,就换下一个
        if (Vector3.Distance(npc.transform.position, pathList[index].position)<=1)
        {
            // Within 1 unit of a waypoint the index moves on and wraps; with 4 waypoints, index 3
            // goes back to 0, looping the route.
            index++;
            index %= pathList.Count;
        }

        Debug.Log("巡逻中。。。");
    }

    public override void Reason(GameObject npc)
    {
        //只要玩家离NPC近一些，就转换状态
        Debug.Log("巡逻中，实时检测是否需要转换状态");
        if (Vector3.Distance(playerTransform.position,npc.transform.position)<=3)
        {
            fsm.PerformTransition(Transition.SeePlayer);
        }
    }

    
}
