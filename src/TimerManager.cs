/*
 * Holds every timer scheduled through Invoke and advances them all from one Update call per frame;
 * Clear drops them.
 */
using System.Collections.Generic;
using System;

public class TimerManager : Singleton<TimerManager>
{
    // 为了避免计时器数据格式不一致的情况，所以Timer设置为非泛型
    private List<Timer> _timers = new List<Timer>();

    public void Invoke(float delayTime, Action action, bool repeat = false)
    {
        _timers.Add(new Timer(delayTime, action, repeat));
    }

    public void Update(float dt)
    {
        for (int i = 0; i < _timers.Count; i++)
        {
            Timer timer = _timers[i];
            if (timer.End)
            {
                // A finished timer is removed on the Update after it fires. The i-- keeps the loop
                // from skipping the timer that shifts into slot i.
                _timers.Remove(timer);
                i--;
            }
            else
            {
                timer.Update(dt);
            }
        }
    }

    /// <summary>
    /// 清除所有计时器
    /// </summary>
    public void Clear()
    {
        _timers.Clear();
    }
}
