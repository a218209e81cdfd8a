/*
 * Each Click flips isSelected, which starts false, so the first click calls CloseCloudReco on the
 * shared YXFunction instance and the next calls OpenCloudReco.
 */
using UnityEngine;
using CFramework;

public class TestButton : MonoBehaviour {

    bool isSelected;
	
    public void Click()
    {
        isSelected = !isSelected;
        Debug.Log("Click_TestButton_isSelected : " + isSelected);
        if (isSelected)
        {
            CSingleton<YXFunction>.Instance().CloseCloudReco();
        }
        else
        {
            CSingleton<YXFunction>.Instance().OpenCloudReco();
        }
    }

}
