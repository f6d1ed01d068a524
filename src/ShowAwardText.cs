/*
 * Shows a fading reward line on this Text for a supply box. For health boxes, it also adds the
 * amount to Player.Instance.helpPlayerHp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowAwardText : UnityInstanceBase<ShowAwardText>
{


    protected override void Awake()
    {
        base.Awake();
        GetComponent<Text>().color = new Color(1, 1, 1, 0);
    }

    public void ShowAwardUI(SupplyBoxEnum Type, int AwardNum)
    {

        switch (Type)
        {
            case SupplyBoxEnum.SupplyBulletBox:
                GetComponent<Text>().text = "奖励子弹" + AwardNum + "发";
                break;
            case SupplyBoxEnum.SupplyHpBox:
                GetComponent<Text>().text = "血量恢复" + AwardNum + "滴";
                Player.Instance.helpPlayerHp += AwardNum;
                // Health is capped at 100 after the amount is added, so 90 plus 20 becomes 100.
                if (Player.Instance.helpPlayerHp > 100)
                {
                    Player.Instance.helpPlayerHp = 100;
                }
                break;
            case SupplyBoxEnum.SupplyKilledAllBox:

                break;
            default:
                break;
        }

        // Fades in over 0.2 s and out over 1.6 s. SupplyKilledAllBox leaves the previous text in
        // place.
        GetComponent<Text>().DOFade(1, 0.2f).OnComplete(() =>
        {
            GetComponent<Text>().DOFade(0, 1.6f);
        });


    }

}
