/*
 * Forwards error messages to Unity's Debug.LogError, with or without a context object for the log
 * entry to point to.
 */
using UnityEngine;

namespace DebugTool
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public class Debuger
    {
        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void LogError(object message, Object context)
        {
            Debug.LogError(message, context);
        }
    }
}
