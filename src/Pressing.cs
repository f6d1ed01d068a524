/*
 * One frame after Awake, reads the parent cell's ID and passes its big number to
 * SliderControl.OnButtonClick. For example, "3-7" gives 3.
 */
using UnityEngine;
using System.Collections;


public class Pressing : UnityInstanceBase<Pressing> {

	protected override void Awake()
	{
		base.Awake();

		StartCoroutine(FollowPage());
	}

	IEnumerator FollowPage()
	{
		yield return null;
		string strID = transform.parent.GetComponent<LevelSmallCell>().ID;
		string[] strArray = strID.Split('-');
		int bigNum = int.Parse(strArray[0]);

		SliderControl.Instance.OnButtonClick(bigNum);


		DebugTool.Debuger.LogError("我执行了多少次！", null);
	}
}
