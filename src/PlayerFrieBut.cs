/*
 * Fire button that handles both taps and holds. A tap fires at once, and further taps do nothing
 * until gunFrieTimer seconds have passed. A hold fires each time its timer passes gunFrieTimer,
 * and each shot first reloads that interval from the player. Pointer down starts the hold; pointer
 * up or exit ends it and resets the hold timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class PlayerFrieBut : MonoBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {

    public float gunFrieTimer = 2.0f;

    /// <summary>
    /// 手指是否在 物体上面
    /// </summary>
    private bool isTouching;

    /// <summary>
    /// 时间累加器
    /// </summary>
    private float timer;

    private static PlayerFrieBut instance;

    public static PlayerFrieBut Instance
    {
        get
        {
            return instance;
        }
    }

    private bool isClick;
    private float isClickTimer;
    void Awake()
    {
        instance = this;
    }

    private bool helpIsClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        // After a held shot, HelpAttack sets helpIsClick for one interval, so clicks in that time
        // are ignored, including the click raised when the hold is released.
        if (helpIsClick)
            return;
        isClick = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isTouching = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isTouching = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isTouching = false;
    }


    private void ForClick()
    {
        gunFrieTimer = Player.Instance.playerFrieTimer;//射击频率
        Player.Instance.PlayerFrie();//技能开火
    }

    void Update()
    {
        if (isClick)
        {
            // A zero timer marks a fresh tap, so only the first frame fires. For example, with a
            // 0.5-second interval, taps during that half second leave isClick true but fire
            // nothing until the timer resets.
            if (isClickTimer == 0)
            {
                ForClick();
            }

            isClickTimer += Time.deltaTime;
            if (isClickTimer >= gunFrieTimer)
            {
                isClick = false;
                isClickTimer = 0;
            }
        }

        if (isTouching)
        {
            timer += Time.deltaTime;
            // The check is strict, so a hold must last longer than one full interval before its
            // first shot; tap handling above covers the initial press.
            if (timer > gunFrieTimer)
            {
                gunFrieTimer = Player.Instance.playerFrieTimer;//射击频率
                Player.Instance.PlayerFrie();//技能开火
                timer = 0;
                //落下时，受操作影响
                StartCoroutine(HelpAttack());
            }
        }
        else
        {
            timer = 0;

        }
    }

    /// <summary>
    /// Keeps click handling paused for the interval that was current when the held shot fired.
    /// </summary>
    IEnumerator HelpAttack()
    {
        helpIsClick = true;
        yield return new WaitForSeconds(gunFrieTimer);
        helpIsClick = false;
    }
}
