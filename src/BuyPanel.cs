/*
 * Shows a purchase result popup inside the panel stack driven by UIManager. OnEnter makes it
 * visible and clickable with a short pop-in tween, and picks its message from
 * MediatorTools.Instance.isCanBuy: success when true, insufficient gold otherwise. OnPause and
 * OnResume only toggle raycast blocking, OnExit hides it, and both buttons pop the panel off the
 * stack.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    private CanvasGroup _canvasGroup;

    public BuyPanel()
    {
    }

    private void Awake()
    {
        // Cached once here; every lifecycle method below dereferences it, so the panel's
        // GameObject needs a CanvasGroup component.
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    private void Start()
    {
    }


    public override void OnEnter()
    {
        _canvasGroup.alpha = 1;
        _canvasGroup.blocksRaycasts = true;
        // Scales up to 1.1 over 0.08 s, then back to 1 over another 0.08 s, giving a brief pop on
        // entry.
        transform.DOScale(Vector3.one * 1.1f, 0.08f).OnComplete(() =>
            {
                transform.DOScale(Vector3.one, 0.08f);
            });
        if (MediatorTools.Instance.isCanBuy)
        {
            transform.Find("Panel/MessageText").GetComponent<Text>().text = "购买成功";
        }
        else
        {
            transform.Find("Panel/MessageText").GetComponent<Text>().text = "金币不足";
        }
    }

    public override void OnPause()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    public override void OnResume()
    {
        _canvasGroup.blocksRaycasts = true;
    }

    public override void OnExit()
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    public void ForCloseBut()
    {
        UIManager.Instance.PopPanel();
    }

    public void ForBuyBut()
    {
        Debug.LogError("向服务器发出购买消息请求");
        UIManager.Instance.PopPanel();
    }
}
