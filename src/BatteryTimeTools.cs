/*
 * Reports whether the device's local clock is in daytime.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BatteryTimeTools : UnityInstanceBase<BatteryTimeTools>
{

    protected override void Awake()
    {
        base.Awake();
    }


    //为了测试： 白天5-18 晚上18-5
    public bool ForCheckTime()
    {
        // Hour runs from 0 to 23, and hours 5 through 18 inclusive count as day, so 18:45 returns
        // true and 4:59 returns false.
        int checkNum = DateTime.Now.Hour;

        if (checkNum >= 5 && checkNum <= 18)
        {
            Debug.LogError ("现在是白天");
            return true;
        }
        else
        {
            Debug.LogError ("现在是晚上");
            return false;
        }

    }

}
