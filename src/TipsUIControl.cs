/*
 * Shows one tip described by a TipsManager.TipsStyle. InitData positions it, sets text and colour,
 * and styles it by type. It then closes itself after showTime seconds. UpdateData closes it at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///
/// 
///Tips控件带生命周期
/// 
/// </summary>

public class TipsUIControl:CFramework.BaseUIControl
{
	public TipsUIControl()
	{

	}

	public override void InitData(object param)
	{

		TipsManager.TipsStyle tips = param as TipsManager.TipsStyle;
		if(tips == null)
		{
			// Any param that is not a TipsStyle leaves the tip unconfigured and no close is
			// scheduled.
			return;
		}

		// Positions assume a 1334-unit reference height. For example, with Screen.height 667 the
		// aspect is 0.5, and MarginTop 200 gives top (1334 − 200) × 0.5 = 567.
		float aspect = (float)Screen.height/1334;

		float top = (1334-tips.MarginTop)*aspect;

		Transform tr = transform.Find("Tips");
		// The text is found directly under this object, not under "Tips".
		Text txt = transform.Find("Text").GetComponent<Text>();
		Transform bg = tr.Find("BG");
		Transform img = tr.Find("Image");

		tr.localPosition = new Vector3(0,top,0);
		//设置Tips显示的字体大小
		txt.fontSize = tips.fontSize;
		//设置Tips的文字信息
		txt.text = tips.text;
		//设置Tips文字颜色
		txt.color = tips.color;

		//判断Tips类型
		switch(tips.type)
		{
		case TipsManager.tipsEnum.tipsWithBackground:
			//设置背景显示
			bg.gameObject.SetActive(true);
			break;
		case TipsManager.tipsEnum.tipsWithoutBackground:
			//设置背景消失
			bg.gameObject.SetActive(false);
			break;
		// Image tips hide both background and text. The sprite is loaded from Resources at
		// "Sprite/tips/" plus imgname.
		case TipsManager.tipsEnum.imageTips:
			//设置背景和文字消失
			bg.gameObject.SetActive(false);
			txt.gameObject.SetActive(false);
			//找到图片的资源
			string path = "Sprite/tips/"+tips.imgname;
			//从resource下面读取图片
			img.GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
			//设置图片显示
			img.gameObject.SetActive(true);
			break;
		}

		if(tips.onClick != null)
		{
			EventTriggerListener.Get(txt.gameObject).OnClick = tips.onClick;
		}

		// Invoke finds closeTips by name, so renaming the method stops the automatic close.
		Invoke("closeTips",tips.showTime);

	}

	public override void UpdateData(object param)
	{
		Close();
	}

	public void closeTips()
	{
		Close();
	}
}
