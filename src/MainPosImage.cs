/*
 * Crosshair for the main weapon. After 0.2 seconds it turns opaque white and follows the main
 * weapon's red-color event, showing red on true and white on false. Its visibility follows the
 * weapon type the player has selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPosImage : UnityInstanceBase<MainPosImage>, PosImageBase
{

    WeaponEnum myType;
    private Image myImage;
    public void SeeChangeWeaponBack()
    {
        // The image is shown only while the player's selected weapon type is MainWeapon.
        if (Player.Instance.weaponType == myType)
        {
            GetComponent<Image>().enabled = true;
        }
        else
        {
            GetComponent<Image>().enabled = false;
        }
    }

    public void SeeChangeWeaponFront()
    {
        GetComponent<Image>().enabled = false;
        // Hides first, then recomputes visibility from the player's weapon type.
        SeeChangeWeaponBack();
    }

    protected override void Awake()
    {
        base.Awake();
        myType = WeaponEnum.MainWeapon;
        myImage = GetComponent<Image>();
        Invoke("ForDoFade", 0.2f);
    }

    void ForDoFade()
    {
        myImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        if (MainWeapon.Instance != null)
        {
            MainWeapon.Instance.EventRedColor += OkRedColor;
        }
    }

    public void OkRedColor(bool isOk)
    {
        if (isOk)
        {
            myImage.color = Color.red;
        }
        else
        {
            myImage.color = Color.white;
        }
    }
}
