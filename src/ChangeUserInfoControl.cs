/*
 * On initialisation, registers a click handler on the child at
 * "UserInfoChange/ShowBackBtn/BackBtnFather" that logs and closes this UI through Close;
 * UpdateData does nothing.
 */
using CFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeUserInfoControl : BaseUIControl
{

    public override void InitData(object param = null)
    {
        EventTriggerListener.Get(transform.Find("UserInfoChange/ShowBackBtn/BackBtnFather").gameObject).OnClick = delegate (GameObject go)
        {
            Debug.Log("Close ChangeUserInfoControl!");
            this.Close();

        };


    }

    public override void UpdateData(object param = null)
    {

    }


}
