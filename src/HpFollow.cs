/*
 * Keeps a UI health bar over a monster: FixedUpdate projects the monster's world position to
 * screen space and adds the x and y offsets. The bar starts hidden, and ForAction, subscribed to
 * the lost event, hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 随怪物移动的血条 百分比
/// </summary>
public class HpFollow : UnityInstanceBase<HpFollow>
{
    public float xOffset;
    public float yOffset;

    public RectTransform recTransform; //血条的UI位置

    protected override void Awake()
    {
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameComingBase.Current must already be set when Start runs for this subscription to
        // work.
        GameComingBase.Current.LosedEvent += ForAction;
        recTransform.gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        Vector2 screenPos = Camera.main.WorldToScreenPoint(transform.position); //获取怪物位置
        recTransform.transform.position = screenPos + new Vector2(xOffset, yOffset); //跟随怪物位置向上增加偏移
    }

    public void ForAction()
    {
        if (recTransform != null)
        {
            recTransform.gameObject.SetActive(false);
            Debug.Log("我监听到事件发生了，我执行，血条消失之术");
        }
    }
}
