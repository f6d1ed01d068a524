/*
 * Animates an Image by cycling through five sprites from Resources, showing the next one every
 * 0.18 seconds for as long as the object is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QQFlyCarLoadTest : MonoBehaviour {

	public Image image;
	Sprite sp_01;
	Sprite sp_02;
	Sprite sp_03;
	Sprite sp_04;
	Sprite sp_05;
	private List<Sprite> listSprite;
	private int imageIndex;

	void Awake()
	{
		sp_01 = Resources.Load<Sprite>("Prefabs/UI/QQ飞车loading资源/1");
		sp_02 = Resources.Load<Sprite>("Prefabs/UI/QQ飞车loading资源/2");
		sp_03 = Resources.Load<Sprite>("Prefabs/UI/QQ飞车loading资源/3");
		sp_04 = Resources.Load<Sprite>("Prefabs/UI/QQ飞车loading资源/4");
		sp_05 = Resources.Load<Sprite>("Prefabs/UI/QQ飞车loading资源/5");


		listSprite = new List<Sprite>();

		listSprite.Add(sp_01);
		listSprite.Add(sp_02);
		listSprite.Add(sp_03);
		listSprite.Add(sp_04);
		listSprite.Add(sp_05);

		StartCoroutine(LoadingImage());
	}

	IEnumerator LoadingImage()
	{
		yield return new WaitForSeconds(0.18f);
		// imageIndex starts at 0 and is incremented before use, so the first sprite shown is the
		// list's second. The modulo then wraps index 4 back to 0.
		imageIndex++;
		imageIndex %= listSprite.Count;
		image.sprite = listSprite[imageIndex];
		// Each pass starts the next coroutine before it ends, so one chain keeps running.
		StartCoroutine(LoadingImage());
	}
}
