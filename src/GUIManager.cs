using System.Collections.Generic;
using UnityEngine;
using CFramework;

/// <summary>
/// Opens the screens of GUIDefine from Resources and hands data to their controls. A screen
/// destroyed with its scene counts as closed.
/// </summary>
public class GUIManager : MonoSingleton<GUIManager>
{
	Dictionary<GUIDefine.GUIEnum, GameObject> uiDic = new Dictionary<GUIDefine.GUIEnum, GameObject>();

	/// <summary>
	/// Opens the screen, or brings it to the front if open, then calls its InitData.
	/// </summary>
	public void RequstFirstUI(GUIDefine.GUIEnum e, object param)
	{
		GameObject ui = GetUI(e);
		if (null == ui)
		{
			ui = Instantiate(Resources.Load<GameObject>(GUIDefine.GetPath(e)));
			uiDic[e] = ui;
		}
		else
		{
			ui.SetActive(true);
			ui.transform.SetAsLastSibling();
		}
		ui.GetComponentInChildren<BaseUIControl>().InitData(param);
	}

	/// <summary>
	/// Calls UpdateData of the screen if it is open.
	/// </summary>
	public void UpDateUI(GUIDefine.GUIEnum e, object param)
	{
		GameObject ui = GetUI(e);
		if (null != ui)
		{
			ui.GetComponentInChildren<BaseUIControl>().UpdateData(param);
		}
	}

	/// <summary>
	/// The scan screen of this version is CALMEZO's own: scanning turns cloud recognition back on.
	/// </summary>
	public void SetMainUIState(MainUIControl.MainUIStateMachine state)
	{
		if (state == MainUIControl.MainUIStateMachine.Scanning)
		{
			CSingleton<YXFunction>.Instance().OpenCloudReco();
		}
	}

	/// <summary>
	/// Destroys the screen that holds this control.
	/// </summary>
	public void CloseUI(BaseUIControl control)
	{
		foreach (KeyValuePair<GUIDefine.GUIEnum, GameObject> pair in uiDic)
		{
			if (null != pair.Value && pair.Value.transform == control.transform.root)
			{
				Destroy(pair.Value);
				uiDic.Remove(pair.Key);
				return;
			}
		}
	}

	GameObject GetUI(GUIDefine.GUIEnum e)
	{
		GameObject ui;
		uiDic.TryGetValue(e, out ui);
		return ui;
	}
}
