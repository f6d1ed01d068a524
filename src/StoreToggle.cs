/*
 * Switches the store between its weapon and item panels and resizes the shared scroll content; the
 * weapon panel is turned on in Awake.
 */
using UnityEngine;
using System.Collections;

public class StoreToggle : MonoBehaviour
{
    public GameObject _contents;
    // 武器面板容器
    public GameObject _weaponContent;
    // 道具类面板容器
    public GameObject _otherContent;

    void Awake()
    {
        HelpToggle(true , GameObj.WeaponObj);
    }

    /// <summary>
    /// 武器按钮暴漏给外面的调用接口
    /// </summary>
    /// <param name="isOn"></param>
    public void ForWeaponObjToggle(bool isOn)
    {
        HelpToggle(isOn, GameObj.WeaponObj);
    }

    public void ForOtherObjToggle(bool isOn)
    {
        HelpToggle(isOn, GameObj.OtherObj);
    }

    /// <summary>
    /// Only the chosen panel's active state changes; unlike the bag toggle, the other panel only
    /// hides when its own handler is called with isOn false.
    /// </summary>
    private void HelpToggle(bool isOn, GameObj type)
    {
        GameObject _currentGo = null;
        switch (type)
        {
            case GameObj.WeaponObj:
                _weaponContent.SetActive(isOn);
                _currentGo = _weaponContent;
                break;
            case GameObj.OtherObj:
                _otherContent.SetActive(isOn);
                _currentGo = _otherContent;
                break;
            default:
                Debug.LogError("不可以有空的传过来");
                break;
        }

        StartCoroutine(HelpToggle(_currentGo));
    }

    /// <summary>
    /// Same sizing rule as the bag: after one frame, widths above 879 are kept, smaller ones become
    /// 879, height is 100; the content is then placed at local x 1020.
    /// </summary>
    private IEnumerator HelpToggle(GameObject go)
    {
        yield return null;
        // 设置内部容器 水平宽度
        if (go.GetComponent<RectTransform>().sizeDelta.x > 879)
        {
            _contents.GetComponent<RectTransform>().sizeDelta =
                new Vector2(go.GetComponent<RectTransform>().sizeDelta.x, 100);
        }
        else
        {
            _contents.GetComponent<RectTransform>().sizeDelta =
                new Vector2(879, 100);
        }
        _contents.transform.localPosition = new Vector3(1020, 0, 0);
    }
}
