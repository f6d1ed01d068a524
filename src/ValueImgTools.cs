/*
 * Keeps a marker image on the fill edge of a sibling Image named Progress. Awake calls
 * ForValueFollowImg with the serialized _img, which caches the bar's width. FixedUpdate then moves
 * the marker toward the position that matches the current fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueImgTools : UnityInstanceBase<ValueImgTools>
{
    private float _width;
    private float _value;
    public float _lerpSpeed = 0.1f;
    public Transform _img;
    Image progress;

    protected override void Awake()
    {
        base.Awake();
        ForValueFollowImg(_img, _lerpSpeed);
    }

    /// <summary>
    /// 将图片对应到相同位置及宽度
    /// </summary>
    /// <param name="img">指定锚点图片</param>
    /// <param name="speed">图片跟随最小速度</param>
    public void ForValueFollowImg(Transform img, float speed = 0.1f)
    {
        _img = img;
        _lerpSpeed = speed;
        //参考物为近视精度条
        progress = img.parent.Find("Progress").GetComponent<Image>();
        _width = progress.GetComponent<RectTransform>().sizeDelta.x;
        _value = progress.fillAmount;
    }

    private void FixedUpdate()
    {
        if (_img == null)
        {
            return;
        }
        _value = progress.fillAmount;
        // Maps fill 0 to −width/2 and fill 1 to +width/2. For example, fill 0.75 on a bar 200 wide
        // gives x = 150 − 100 = 50.
        Vector3 pos = new Vector3(_value * _width - _width / 2, 0, 0);
        if (Vector3.Distance(_img.localPosition, pos) >= 0.06f)
        {
            // Each physics step closes _lerpSpeed of the remaining gap, and the marker stops
            // adjusting once it is within 0.06.
            _img.localPosition = Vector3.Lerp(_img.transform.localPosition, pos, _lerpSpeed);
        }
    }
}
