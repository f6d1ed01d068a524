using UnityEngine;
/// <summary>
/// 记录档位
/// </summary>
public class AllEnum : MonoBehaviour
{
    
}
/// <summary>
/// 游戏模式
/// </summary>
public enum GameModeEnum
{
    /// <summary>
    /// 关卡
    /// </summary>
    LevelGame = 0,
    /// <summary>
    /// 无尽模式
    /// </summary>
    EndLessGame = 1,
    /// <summary>
    /// 每日测时
    /// </summary>
    DailyTaskGame = 2,
}
