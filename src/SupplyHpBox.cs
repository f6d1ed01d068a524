/*
 * Supply box that sets its type string to SupplyHpBox after base Awake; trigger handling stays in
 * the base.
 */
using UnityEngine;


public class SupplyHpBox : SupplyBoxBase
{

    protected override void Awake()
    {
        base.Awake();
        Initialize();
    }

    void Initialize()
    {
        Type = SupplyBoxEnum.SupplyHpBox.ToString();
    }
    
    protected override void OnTriggerEnter(Collider col)
    {
        base.OnTriggerEnter(col);
    }
}
