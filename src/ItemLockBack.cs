/*
 * While this object is active, its parent's Button is disabled, and deactivating the object
 * enables that Button again.
 */
using UnityEngine;

public class ItemLockBack : MonoBehaviour {

    private void OnEnable()
    {
        transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }

    private void OnDisable()
    {
        transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = true;

    }


}
