/*
 * A UI control that needs no initial data and closes itself on any UpdateData call, whatever param
 * holds.
 */
using UnityEngine;
using CFramework;

public class WaterMarkControl : BaseUIControl
{

    public override void InitData(object param)
    {

    }

    public override void UpdateData(object param)
    {
        Close();
    }
}
