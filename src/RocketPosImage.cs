/*
 * Crosshair for the rocket weapon. After a 0.2-second delay it turns opaque white and, if a rocket
 * weapon exists, follows that weapon's red-color event: red on true, white on false.
 */
using UnityEngine;
using UnityEngine.UI;

public class RocketPosImage : UnityInstanceBase<RocketPosImage>, PosImageBase
{
    WeaponEnum myType;

    private Image myImage;

    private void ForRotateImage()
    {
        transform.Rotate((transform.forward*Time.fixedDeltaTime*90f));
    }

    protected override void Awake()
    {
        base.Awake();
        myType = WeaponEnum.RocketWeapon;
        myImage = GetComponent<Image>();
        Invoke("ForDoFade", 0.2f);
    }

    void ForDoFade()
    {
        myImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        if (RocketWeapon.Instance != null)
        {
            RocketWeapon.Instance.EventRedColor += OkRedColor;
        }
    }

    /// <summary>
    /// Invoked through the rocket weapon's event once ForDoFade has subscribed; before that the
    /// crosshair color is not changed here.
    /// </summary>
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
