// Stand-in for EasyTouch's ETCTouchPad (the on-screen touch pad): no device behind it, only the
// member EasyTouchTest sets.
using UnityEngine;

public class ETCTouchPad : MonoBehaviour
{
    public bool showAxesInspector;
}
