/*
 * Destroys a given GameObject after a delay, using a coroutine run on this singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DeathTools : UnityInstanceBase<DeathTools>
{

    protected override void Awake()
    {
        base.Awake();
    }

    //延迟销毁
    public void ForDeath(GameObject deathGo,float time = 2)
    {

        StartCoroutine (HelpDeath (deathGo,time));
    }

    IEnumerator HelpDeath(GameObject deathGo,float time)
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 also holds back the destruction.
        // The default delay is 2 seconds.
        yield return new WaitForSeconds (time);

        Destroy (deathGo);
    }

}
