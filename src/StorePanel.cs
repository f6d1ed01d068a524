/*
 * Store panel that slides down from y 1200 to 0 over 0.3 s on entry and back up on exit. Weapon
 * cards are built into the ShowCardView contents through Ctrl on the first entry only.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
///商店界面
/// </summary>
public class StorePanel : BasePanel
{

    private CanvasGroup _canvasGroup;

    private Transform showCardPanel;

    private int cloneIndex = 0;

    private void Awake()
    {
        _canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        showCardPanel = this.transform.Find("BackPanel/ShowCardView/Contents");
    }

    override public void OnEnter()
    {


        // cloneIndex guards the card build, so re-entering the store does not add a second set of
        // cards.
        if (cloneIndex == 0)
        {
            Ctrl.Instance.ForBagStoreWeapon (showCardPanel,"StorePanel");

            cloneIndex = 1;
        }

        // The position is reset each time, so every entry replays the slide from above.
        this.transform.localPosition = new Vector3(0, 1200, 0);
        _canvasGroup.alpha = 1;

        this.transform.DOLocalMoveY(0, 0.3f)
            .OnComplete
		(
        
		() =>
		{
        
                _canvasGroup.alpha = 1;

                _canvasGroup.blocksRaycasts = true;
            

        
		}
        
		);

    }

    /// <summary>
    /// 界面暂停
    /// </summary>
    override public void OnPause()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// 界面激活
    /// </summary>
    override public void OnResume()
    {
        _canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 界面不显示
    /// </summary>
    override public void OnExit()
    {
        // Alpha and raycast blocking are cleared only when the upward slide completes. Until then
        // the panel still takes input unless it has been paused.
        this.transform.DOLocalMoveY(1200, 0.3f)
            .OnComplete
		(
        
		() =>
		{
        
                _canvasGroup.alpha = 0;
                _canvasGroup.blocksRaycasts = false;
            

        
		}
        
		);

    }

    public void ForPushPanel(string panelType)
    {
    }

  


    public void ForCloseBut()
    {
        UIManager.Instance.PopPanel();
    }


}
