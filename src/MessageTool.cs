/*
 * Shows a short-lived text: it creates a "MessageTool" object under the object named Canvas, gives
 * it a Text with the message in the chosen colour and alpha, and schedules its destruction after
 * showTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示信息
/// 在 Canvas 下生成一个名为 "MessageTool" 的 Text，显示 showTime 秒后销毁
/// </summary>
public static class MessageTool
{
    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="message">信息</param>
    /// <param name="colorType">颜色</param>
    /// <param name="showTime">显示多少秒</param>
    /// <param name="alpha">透明度</param>
    public static void ShowMessage(string message, ColorType colorType, float showTime, float alpha)
    {
        GameObject obj = new GameObject("MessageTool");
        GameObject canvas = GameObject.Find("Canvas");
        // Without a Canvas, the object stays at the scene root.
        if (canvas != null)
        {
            obj.transform.SetParent(canvas.transform, false);
        }
        Text text = obj.AddComponent<Text>();
        text.text = message;
        text.color = ForColor(colorType, alpha);
        // Destruction is deferred, so the caller returns at once; a showTime of 0 removes it at
        // the end of the frame.
        Object.Destroy(obj, showTime);
    }

    private static Color ForColor(ColorType colorType, float alpha)
    {
        switch (colorType)
        {
            case ColorType.Pink:
                return new Color(1f, 0.75f, 0.8f, alpha);
            case ColorType.Blue:
                return new Color(0f, 0f, 1f, alpha);
            case ColorType.Yellow:
                return new Color(1f, 0.92f, 0.016f, alpha);
            case ColorType.Red:
                return new Color(1f, 0f, 0f, alpha);
            case ColorType.Green:
                return new Color(0f, 1f, 0f, alpha);
            case ColorType.Purple:
                return new Color(0.5f, 0f, 0.5f, alpha);
            case ColorType.Black:
                return new Color(0f, 0f, 0f, alpha);
            default:
                // Any ColorType without a case, White included, falls back to white with the given
                // alpha.
                return new Color(1f, 1f, 1f, alpha);
        }
    }
}
