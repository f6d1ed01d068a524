using UnityEngine;

/// <summary>
/// 手枪子弹
/// </summary>
public class PistolBullet : BulletBase
{
    private static PistolBullet instance;
    public static PistolBullet Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Instance is the last awakened pistol bullet; each new one replaces it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        instance = this;

    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
