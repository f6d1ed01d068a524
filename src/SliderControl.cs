/*
 * Scrolls m_Scrollbar smoothly to one of eight fixed positions. OnButtonClick maps pages 1 to 8 to
 * target values in steps of about 1/7, passes the page to PageObj and sets mNeedMove. Update then
 * eases the value toward the target with SmoothDamp until it is within 0.01, and snaps it there.
 * OnPointerDown cancels any movement in progress.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;


public class SliderControl : UnityInstanceBase<SliderControl>
{
    public Scrollbar m_Scrollbar;
    public ScrollRect m_ScrollRect;

    int pageIndex;
    private float mTargetValue; // 进度条目标值
    private const float MOVE_SPEED = 10;
    private const float SMOOTH_TIME = 0.2f;
    private bool mNeedMove; // 是否需要移动
    /// <summary>
    /// SmoothDamp reads and updates this velocity every frame, so it has to persist across calls.
    /// </summary>
    private float mMoveSpeed; // 移动的速度


    protected override void Awake()
    {
        base.Awake();

    }


    public void OnPointerDown()
    {
        mNeedMove = false;
    }

    // 点击按钮生成模块时回调
    public void OnButtonClick(int value)
    {
        // Page k gets a target of about (k−1)/7, so page 4 gives 0.4285. Any other value logs an
        // error but still sets mNeedMove and sends the previous pageIndex to PageObj.
        switch (value)
        {
            case 1:
                mTargetValue = 0;
                pageIndex = 1;
                break;
            case 2:
                mTargetValue = 0.1428f;
                pageIndex = 2;
                break;
            case 3:
                mTargetValue = 0.2856f;
                pageIndex = 3;
                break;
            case 4:
                mTargetValue = 0.4285f;
                pageIndex = 4;
                break;
            case 5:
                mTargetValue = 0.5714f;
                pageIndex = 5;
                break;
            case 6:
                mTargetValue = 0.7142f;
                pageIndex = 6;
                break;
            case 7:
                mTargetValue = 0.8571f;
                pageIndex = 7;
                break;
            case 8:
                mTargetValue = 1f;
                pageIndex = 8;
                break;

            default:
                Debug.LogError("!!!!!");
                break;
        }
        mNeedMove = true;

        PageObj.Instance.pageIndex = pageIndex;
        PageObj.Instance.ForPageText(pageIndex);
    }
    

    void Update()
    {
        if (mNeedMove)
        {
            // SmoothDamp only approaches the target, so snapping once the gap is under 0.01 is
            // what ends the move.
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
            {
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
           
            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
            
        }

    }


}
