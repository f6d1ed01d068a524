/*
 * Flies a shell transform toward a fixed point along an arched path, with one coroutine per shot
 * on a singleton host created on first access. Each frame the shell first faces the target. It
 * then pitches up by an angle proportional to the share of its starting distance still left.
 * Finally it steps forward, never more than the remaining distance.
 */
using UnityEngine;
using System.Collections;

public class HeavyCurve : MonoBehaviour
{

    private static HeavyCurve instance;
    public static HeavyCurve Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(HeavyCurve) + "Instance");
                instance = obj.AddComponent<HeavyCurve>();
            }
            return instance;
        }
    }

    void Awake()
    {

    }

    public void HeavyFrie(Transform startTran,Vector3 endPos, float speed)
    {
        StartCoroutine(StartShoot(startTran, endPos, speed));
    }


    IEnumerator StartShoot(Transform startTran, Vector3 endPos, float speed)
    {
        // Each shot keeps its own flag and starting distance, so shells in flight together do not
        // stop or bend each other.
        bool move = true;

        float distanceToTarget = Vector3.Distance(startTran.position, endPos);

        // A shell destroyed in flight ends the loop.
        while (move && startTran != null)
        {
            Vector3 targetListPos = endPos;
            if (startTran != null)
            {
                startTran.LookAt(targetListPos);
                // 夹角以度计算。 
                float curAngle = Mathf.Min(1, Vector3.Distance(startTran.position, targetListPos) / distanceToTarget) * 45;

                // 让炮弹的角度适应曲线变化。
                startTran.rotation = startTran.rotation * Quaternion.Euler(Mathf.Clamp(-curAngle, -42, 42), 0, 0);

                // 实时更新移动。
                float mag = Vector3.Distance(startTran.position, endPos);

                // Stopping under 0.05 units, together with capping the step at the remaining
                // distance, keeps the shell from passing the target.
                if (mag < 0.05f)
                    move = false;
                startTran.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, mag));
             
            }
            yield return null;
        }
    }
}
