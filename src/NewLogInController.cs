/*
 * Framework UI control for the login panel whose InitData finds the panel's close button by path
 * and wires it to the base class Close.
 */
using UnityEngine;
using CFramework;
using UnityEngine.UI;

public class NewLogInController : BaseUIControl
{
    Button closeBtnFather;
    public override void InitData(object param = null)
    {
        closeBtnFather = GameObject.Find("LogInPanel/LogInCloseShow/CloseFatherBtn").GetComponent<Button>();
        closeBtnFather.onClick.AddListener(() =>
        {
            print("框架关闭");
            Close();
        });
    }

    public override void UpdateData(object param = null)
    { }
}
