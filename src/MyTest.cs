/*
 * Fills this object's Image from 0 to 1 over timer seconds. It turns on controller at 0.6 fill and
 * hides its own object when the fill is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyTest : MonoBehaviour
{
    public GameObject controller;
    int helpIndex = 0;
    /// <summary>
    /// Seconds for a full fill.
    /// </summary>
    float timer = 6;

	void Start ()
    {
        GetComponent<Image>().fillAmount = 0;
	}

    void FixedUpsddate()
    {
        GetComponent<Image>().fillAmount += Time.fixedDeltaTime / timer;

        if(GetComponent<Image>().fillAmount >= 0.6f && helpIndex == 0)
        {
            StartCoroutine(ForTest());
        }

        if(GetComponent<Image>().fillAmount >= 1f)
        {
            gameObject.SetActive(false);
        }

    }

    IEnumerator ForTest()
    {
        yield return null;
        controller.SetActive(true);
        helpIndex++;
    }

    void InvokeTest()
    {
        controller.SetActive(true);
        helpIndex++;
    }

    void Update ()
    {
        // At 6 seconds per full fill, the Image reaches 0.6 after about 3.6 seconds and 1 after
        // about 6.
        GetComponent<Image>().fillAmount += Time.deltaTime / timer;

        if (GetComponent<Image>().fillAmount >= 0.6f && helpIndex == 0)
        {
            // helpIndex stays 0 until InvokeTest runs, and InvokeTest is what turns on controller.
            Invoke("InvokeTest", 0);
        }

        if (GetComponent<Image>().fillAmount >= 1f)
        {
            // Disabling the object stops Update, so the fill freezes at 1 or more.
            gameObject.SetActive(false);
        }

    }
    
}
