/*
 * Spinning crosshair for the heavy weapon. Each physics step it turns at 90 degrees per second and
 * casts a 500-unit ray from the screen centre. It keeps the last hit point that is not tagged
 * Bullet, shifted 100 along world Z. It then scales itself to 100 divided by that point's distance
 * from the player, so far aims look small. After 0.2 seconds it starts following the main weapon's
 * red-color event.
 */
using UnityEngine;
using UnityEngine.UI;

//重型武器的瞄准镜
public class HeavyPosImage : UnityInstanceBase<HeavyPosImage>, PosImageBase
{
    WeaponEnum myType;
    private Image myImage;
    Vector3 vec = Vector3.one;
    void FixedUpdate()
    {
        ForRotateImage();
    }

    void ForRotateImage()
    {
        float scale = 100.0f;

        transform.Rotate(0, 0, Time.fixedDeltaTime * 90f);
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0f))
        {
            if (hit.collider.tag != "Bullet")
            {
                vec = new Vector3(hit.point.x, hit.point.y, hit.point.z + 100);
            }

        }

        // For example, a point 50 units from the player gives a scale of 2, and one 200 units away
        // gives 0.5.
        float magValue = (vec - Player.Instance.transform.position).magnitude;
        transform.localScale = new Vector3(scale / magValue, scale / magValue, scale / magValue);
    }

    public void SeeChangeWeaponBack()
    {
        GetComponent<Image>().enabled = true;
    }

    public void SeeChangeWeaponFront()
    {
        GetComponent<Image>().enabled = false;
        // The image ends up enabled, because SeeChangeWeaponBack here always enables it.
        SeeChangeWeaponBack();
    }

    protected override void Awake()
    {
        base.Awake();
        myType = WeaponEnum.HeavyWeapon;
        myImage = GetComponent<Image>();
        Invoke("ForDoFade", .2f);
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
