/*
 * Switches the player bag between four weapon panels and sizes the shared scroll content to the
 * panel shown. Each public ForXToggle handler calls HelpToggle with its WeaponEnum; HelpToggle
 * sets the panels' active states at once, then starts a coroutine that resizes and repositions
 * _contents one frame later.
 */
using UnityEngine;
using System.Collections;

public class PlayerBagToggle : MonoBehaviour
{
    public GameObject _contents;
    public GameObject _pistolContent;
    public GameObject _mainContent;
    public GameObject _rocketContent;
    public GameObject _heavyContent;

    void Awake()
    {
       
    }

    void Start()
    {
        // Selects the pistol panel after a 0.1 second TimerManager delay.
        TimerManager.instance.Invoke(0.1f, delegate {
            HelpToggle(true, WeaponEnum.BaseWeapon);
        }, false);
    }

    public void ForBaseToggle(bool isOn)
    {
        HelpToggle(isOn, WeaponEnum.BaseWeapon);
    }

    public void ForMainToggle(bool isOn)
    {
        HelpToggle(isOn, WeaponEnum.MainWeapon);
    }

    public void ForRocketToggle(bool isOn)
    {
        HelpToggle(isOn, WeaponEnum.RocketWeapon);
    }

    public void ForHeavyToggle(bool isOn)
    {
        HelpToggle(isOn, WeaponEnum.HeavyWeapon);
    }

    /// <summary>
    /// Sets the pistol panel when go is that panel; any other object, including null, sets the main
    /// panel instead.
    /// </summary>
    private void HelpSetActive(GameObject go , bool isOn)
    {
        if (_pistolContent == go)
        {
            _pistolContent.SetActive(isOn);
        }
        else
        {
            _mainContent.SetActive(isOn);
        }
    }

    /// <summary>
    /// With isOn true the chosen panel shows and the other three hide; with false the pattern
    /// inverts, hiding the chosen one and showing the rest. An unknown type logs and leaves
    /// _currentGo null.
    /// </summary>
    private void HelpToggle(bool isOn, WeaponEnum type)
    {
        GameObject _currentGo = null;
        switch (type)
        {
            case WeaponEnum.BaseWeapon:
                _pistolContent.SetActive(isOn);
                _mainContent.SetActive(!isOn);
                _rocketContent.SetActive(!isOn);
                _heavyContent.SetActive(!isOn);
                _currentGo = _pistolContent;
                break;
            case WeaponEnum.MainWeapon:
                _pistolContent.SetActive(!isOn);
                _mainContent.SetActive(isOn);
                _rocketContent.SetActive(!isOn);
                _heavyContent.SetActive(!isOn);
                _currentGo = _mainContent;
                break;
            case WeaponEnum.RocketWeapon:
                _pistolContent.SetActive(!isOn);
                _mainContent.SetActive(!isOn);
                _rocketContent.SetActive(isOn);
                _heavyContent.SetActive(!isOn);
                _currentGo = _rocketContent;
                break;
            case WeaponEnum.HeavyWeapon:
                _pistolContent.SetActive(!isOn);
                _mainContent.SetActive(!isOn);
                _rocketContent.SetActive(!isOn);
                _heavyContent.SetActive(isOn);
                _currentGo = _heavyContent;
                break;
            default:
                Debug.LogError("不可以有空的传过来");
                break;
        }

        StartCoroutine(HelpToggle(_currentGo));
    }

    /// <summary>
    /// Reads the panel's width after one frame; widths above 879 are copied to _contents, others
    /// give 879, and the height is always 100. Example: 1200 gives (1200, 100), 600 gives (879,
    /// 100). The content is then moved back to local x 200.
    /// </summary>
    private IEnumerator HelpToggle(GameObject go)
    {
        yield return null;
        // 设置内部容器 水平宽度
        if(go.GetComponent<RectTransform>().sizeDelta.x > 879)
        {
            _contents.GetComponent<RectTransform>().sizeDelta = 
                new Vector2(go.GetComponent<RectTransform>().sizeDelta.x , 100);
        }
        else
        {
            _contents.GetComponent<RectTransform>().sizeDelta =
                new Vector2(879, 100);
        }
        _contents.transform.localPosition = new Vector3(200, 0, 0);
    }
}
