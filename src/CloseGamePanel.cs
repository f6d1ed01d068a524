/*
 * Confirmation popup for quitting the game. It appears with a short scale pop, closes through
 * UIManager.PopPanel, or ends the application through Application.Quit. Every pause, resume and
 * exit resets GameRoot.Instance.helpClosePanelIndex to 0 while toggling the CanvasGroup's
 * visibility and raycast blocking.
 */
using DG.Tweening;
using UnityEngine;


public class CloseGamePanel : BasePanel
{
    private CanvasGroup _canvasGroup;

    public CloseGamePanel()
    {
    }

    private void Awake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    public override void OnEnter()
    {
        _canvasGroup.alpha = 1;
        _canvasGroup.blocksRaycasts = true;
        // Scales up to 1.1 over 0.08 s, then back to 1 in the completion callback, so the whole
        // pop takes 0.16 s.
        transform.DOScale(Vector3.one * 1.1f, 0.08f).OnComplete(() =>
            {
                transform.DOScale(Vector3.one, 0.08f);
            });
    }

    public override void OnPause()
    {
        GameRoot.Instance.helpClosePanelIndex = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    public override void OnResume()
    {
        GameRoot.Instance.helpClosePanelIndex = 0;
        _canvasGroup.blocksRaycasts = true;
    }

    public override void OnExit()
    {
        GameRoot.Instance.helpClosePanelIndex = 0;
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    public void ForCloseBut()
    {
        UIManager.Instance.PopPanel();
    }

    public void ForCloseGameBut()
    {
        Application.Quit();
    }
}
