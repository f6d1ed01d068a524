/*
 * Flashes one of two sprites on this Image, fading it in over 0.2 s and out over 1.2 s.
 * ShowSmallUI and ShowBigUI choose which sprite, both loaded in Awake, is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ShowCapasityUI : UnityInstanceBase<ShowCapasityUI>
{
    Sprite _smallSprite;
    Sprite _bigSprite;

    protected override void Awake()
    {
        base.Awake();
        _smallSprite = Resources.Load<Sprite>("UI/Texts/t14_null");
        _bigSprite = Resources.Load<Sprite>("UI/Texts/t13_null");
        // Starts fully transparent, so nothing shows until DoFade runs.
        GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }



    public void ShowSmallUI()
    {
        GetComponent<Image>().sprite = _smallSprite;
        DoFade();
    }

    public void ShowBigUI()
    {
        GetComponent<Image>().sprite = _bigSprite;
        DoFade();
    }

    void DoFade()
    {
        GetComponent<Image>().DOFade(1, 0.2f).OnComplete(() =>
        {
            GetComponent<Image>().DOFade(0, 1.2f);
        });
    }

}
