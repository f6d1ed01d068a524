/*
 * Turns a mouse drag, read in OnGUI between mouse-down and mouse-up, into a page change on
 * SliderControl. Dragging only works while isCanMove is true, and pages stay between 1 and 5.
 */
using UnityEngine;


//左右拖动滑动背包
public class LeftAndRightTouch : UnityInstanceBase<LeftAndRightTouch>
{
    public bool isCanMove;
    /// <summary>
    /// A local page counter that starts at 1 and changes only through the swipes below.
    /// </summary>
    private int pageIndex = 1;

    Vector2 touchFirst = Vector2.zero;
    Vector2 touchSecond = Vector2.zero;
    /// <summary>
    /// 过滤误差
    /// </summary>
    float slidingDistance = 0.2f;

    protected override void Awake()
    {
        base.Awake();
    }


    void OnGUI()
    {
        if (isCanMove == false)
        {
            return;
        }
        if (Event.current.type == EventType.mouseDown)
        {
            touchFirst = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.mouseUp)
        {
            touchSecond = Event.current.mousePosition;
            Vector2 deltaVec = touchSecond - touchFirst;

            float deltaX = deltaVec.x;
            float deltaY = deltaVec.y;

            // The test passes whenever the larger of |dx| and |dy| exceeds 0.2 GUI pixels. The
            // direction then comes only from the sign of dx, so a drag with dx 0 and dy 30 counts
            // as left.
            if ((Mathf.Abs(deltaX) > Mathf.Abs(deltaY)) && Mathf.Abs(deltaX) > slidingDistance || (Mathf.Abs(deltaY) >= Mathf.Abs(deltaX) && Mathf.Abs(deltaY) > slidingDistance))
            {
                if (deltaX > 0)
                {
                    Debug.Log("right");
                    if (pageIndex > 1)
                    {
                        pageIndex--;
                        SliderControl.Instance.OnButtonClick(pageIndex);
                    }
                }
                else
                {
                    Debug.Log("left");
                    if (pageIndex < 5)
                    {
                        pageIndex++;
                        SliderControl.Instance.OnButtonClick(pageIndex);
                    }

                    // A left swipe that reaches or is already at page 5 calls OnButtonClick(5)
                    // again. Coming from page 4, it is therefore called twice.
                    if (pageIndex == 5)
                    {
                        SliderControl.Instance.OnButtonClick(pageIndex);
                    }

                }
            }
        }
    }
}
