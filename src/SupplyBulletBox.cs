/*
 * Supply box that sets its type string to SupplyBulletBox after base Awake; trigger handling stays
 * in the base.
 */
using UnityEngine;


public class SupplyBulletBox : SupplyBoxBase
{


    protected override void Awake()
    {
        base.Awake();
        Initialize();
    }

    void Initialize()
    {
        Type = SupplyBoxEnum.SupplyBulletBox.ToString();
    }
    

    protected override void OnTriggerEnter(Collider col)
    {
        base.OnTriggerEnter(col);
    }
}
