/*
 * Pages through five pages of content by sliding ViewPort/Content 440 units per press with a 0.26
 * second tween. It then updates the "n/5" label. Both buttons are disabled until the tween's
 * OnComplete, so presses cannot stack mid-slide.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 左右两按钮控制
/// </summary>

public class PageObj : UnityInstanceBase<PageObj> {

	public Button leftBut;
	public Button rightBut;
	public int pageIndex = 1;
	private Transform content;
	private Text pageText;

	protected override void Awake()
	{
		base.Awake();
		content = transform.parent.Find("ViewPort/Content");
		pageText = transform.Find("PageText").GetComponent<Text>();
	}

	public void ForLeftBut()
	{
		ForEnabledBut(false);
		if(pageIndex != 1)
		{
			content.DOLocalMoveX(content.transform.localPosition.x+440,0.26f).OnComplete(()=>{
				ForEnabledBut(true);});
			// pageIndex stays between 1 and 5. Moving right slides the content left.
			pageIndex--;
			ForPageText(pageIndex);
		}
		else
		{
			ForEnabledBut(true);
		}
	}
	public void ForRightBut()
	{
		ForEnabledBut(false);
		if(pageIndex != 5)
		{
			content.DOLocalMoveX(content.transform.localPosition.x-440,0.26f).OnComplete(()=>{
				ForEnabledBut(true);});
			pageIndex++;
			ForPageText(pageIndex);
		}
		else
		{
			ForEnabledBut(true);
		}
	}

	public void ForPageText(int pageNum)
	{
		pageText.text = pageNum.ToString()+"/5";
	}

	void ForEnabledBut(bool isEnabled)
	{
		leftBut.enabled = isEnabled;
		rightBut.enabled = isEnabled;
	}
}
