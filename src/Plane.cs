/*
 * Holds an array of spawn transforms and adds nothing to the base Awake.
 */
using UnityEngine;

public class Plane : UnityInstanceBase<Plane>
{
   public Transform[] bornTrans;
    protected override void Awake()
    {
        base.Awake();

    }

}
