/*
 * Flies a bullet along an arc to a fixed point, mainly for the coconut enemy. Each read of
 * Instance creates a new GameObject with its own CocoCurve, so each shot gets a separate runner.
 * CocoFrie records the starting distance and starts a coroutine. Each frame, the coroutine aims
 * the bullet at the target, tilts it upward and steps it forward. When the bullet is within 0.5
 * units, it destroys both the bullet and the runner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理弧线子弹的类
/// 主要用于椰子敌人
/// </summary>
public class CocoCurve : MonoBehaviour
{
    private static CocoCurve instance;
    public static CocoCurve Instance
    {
        get 
        {
            //每次获取都新建一个物体并挂上该脚本
            GameObject go = new GameObject(typeof(CocoCurve) + "(Instance)");
            return go.AddComponent<CocoCurve>();
        }
    }

    private float distanceToTarget;
    private bool move = true;

    public void CocoFrie(Transform startTran, Vector3 endPos, float speed)
    {
        move = true;
        distanceToTarget = Vector3.Distance(startTran.position, endPos);
        StartCoroutine(StartShoot(startTran, endPos, speed));
    }

    /// <summary>
    /// 发射子弹
    /// </summary>
    IEnumerator StartShoot(Transform startTran, Vector3 endPos, float speed)
    {
        while (move) //运动开始
        {
            Vector3 targetPos;
            targetPos = endPos;
            if (startTran != null)
            {
                //看向目标位置
                startTran.LookAt(targetPos);
                //朝向自己的目标旋转
                float h = Mathf.Min(1, Vector3.Distance(startTran.position, targetPos) / distanceToTarget) * 45;
                startTran.rotation *= Quaternion.Euler(Mathf.Clamp(-h, -42, 42), 0, 0);
                float distance = Vector3.Distance(startTran.position, endPos);
                if (distance < 0.5f) //如果距离目标距离小于0.5米
                {
                    move = false;

                    //销毁子弹
                    Destroy(startTran.gameObject, 0);
                    Destroy(this.gameObject, 0);
                }
                // Taking the minimum with the remaining distance keeps a fast bullet from stepping
                // past the target in one frame.
                startTran.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, distance));
            }
            else
            {
                // The bullet was destroyed on the way: the runner ends with it.
                move = false;
                Destroy(this.gameObject, 0);
            }
            yield return null;
        }
    }
}
