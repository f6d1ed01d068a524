/*
 * Demonstrates TimerManager. Start schedules a one-shot log after 2 seconds and a repeating log
 * every 2 seconds, and Update drives both timers with the frame's deltaTime.
 */
using UnityEngine;

public class TestTimer : MonoBehaviour
{
    private void Start()
    {
        //2秒后执行一次delegate
       
        TimerManager.instance.Invoke(2, () => ShowWnd());
        //每2秒执行一次delegate
        TimerManager.instance.Invoke(2, () => ShowLog(), true);
    }

    void Update()
    {
        TimerManager.instance.Update(Time.deltaTime);
    }

    private void ShowLog()
    {
        Debug.Log("1111");
    }

    private void ShowWnd()
    {
       
        Debug.Log("start");
    }
}
