/*
 * When its data is initialized, binds a click on the back-button child, found by path under
 * UserInfoChange, to closing this UI control.
 */
using CFramework;
using UnityEngine;
public class NewChangeUserInfoControl : BaseUIControl
{
	public override void InitData(object param = null)
	{
		EventTriggerListener.Get(transform.Find("UserInfoChange/ShowBackBtn/BackBtnFather").gameObject).OnClick = (go =>
			{
				Debug.Log("Close ChangeUserInfoControl!");
				Close();

			});
	}

	public override void UpdateData(object param = null)
	{

	}
}
