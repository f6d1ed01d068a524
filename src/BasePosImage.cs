/*
 * Crosshair for the pistol. After a 0.2-second delay it turns opaque white and, if a pistol
 * exists, subscribes to the pistol's red-color event. From then on it shows red while that event
 * passes true and white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasePosImage : UnityInstanceBase<BasePosImage>,PosImageBase
{
    private Image myImage;

    WeaponEnum myType;

    protected override void Awake()
    {
        base.Awake();
        myType = WeaponEnum.BaseWeapon;
        myImage = GetComponent<Image>();
        // The delay lets the subscription run after the scene's Awake calls, once
        // PistolWeapon.Instance is set if a pistol exists.
        Invoke("ForDoFade", 0.2f);
    }

    void ForDoFade()
    {
        myImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        if (PistolWeapon.Instance != null)
        {
            PistolWeapon.Instance.EventRedColor += OkRedColor;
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

    public void SeeChangeWeaponFront()
    {
    }

    public void SeeChangeWeaponBack()
    {
    }

    
}
