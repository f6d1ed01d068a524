/*
 * A delay that fires its action once or repeatedly, as elapsed time is fed in through Update.
 */
using System;

public class Timer
{
    private float _delayTime; // 延迟时间
    private float _elapsedTime; // 已流逝的时间
    private bool _end; // 是否结束
    private bool _repeat; // 是否循环
    private Action _action; // 执行的方法
                            // ctor 就是constructor 构造器的意思
    public Timer(float delayTime, Action action, bool repeat = false)
    {
        _delayTime = delayTime;
        _action = action;
        _repeat = repeat;
    }

    public bool End { get { return _end; } }

    /// <summary>
    /// 更新计时器的内容
    /// </summary>
    /// <param name="dt">流逝的时间</param>
    public void Update(float dt)
    {
        // The check runs before dt is added, so firing lags one call. With a delay of 2 and dt of
        // 0.5, the action runs on the fifth call, once elapsed time has reached 2.0.
        if (_elapsedTime >= _delayTime)
        {
            if (_repeat)
            {
                // 1.如果是循环计时器 先重新计算时间 因为已经到达了结束的时间
                _elapsedTime = _elapsedTime - _delayTime;
                // 2.执行相应的方法
                _action.Invoke();
            }
            else
            {
                // Once End is true, TimerManager stops updating this timer and removes it.
                _end = true;
                _action.Invoke();
            }
        }
        _elapsedTime += dt;
    }
}
