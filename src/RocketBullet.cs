using UnityEngine;

/// <summary>
/// 火箭子弹
/// </summary>
public class RocketBullet : BulletBase
{
    private static RocketBullet instance;
    public static RocketBullet Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Instance is the last awakened rocket bullet; each new one replaces it.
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
