/*
 * Test behaviour for a NavMeshAgent. Releasing the right mouse button stops the agent and
 * releasing the left one resumes it.
 */
using UnityEngine;

public class EasyTouchTest : MonoBehaviour {
    public GameObject touchPad;
    UnityEngine.AI.NavMeshAgent agent;

    private void Awake()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        Debug.LogError("我执行隐藏了");
    }

    public void ChangeEasyTouchPad()
    {
        touchPad.GetComponent<ETCTouchPad>().showAxesInspector = false;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonUp(1))
        {
            agent.Stop();
        }
        if (Input.GetMouseButtonUp(0))
        {
            agent.Resume();
        }
  
       
        // Every frame the transform also moves 2×deltaTime of the remaining way toward (1,1,1). At
        // 60 fps that is about 3.3% per frame.
        transform.position = Vector3.Lerp(transform.position,Vector3.one,2*Time.deltaTime);

        if (transform.position.x!=1)
        {
            Debug.LogError("我还在移动中"+transform.position.x);
        }
    }
}
