/*
 * Sends a "Vision" message to native code, with one "url" entry whose query string carries
 * YXConfigurationManager's did and ver.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisionBTN : MonoBehaviour
{

    public void ClickVisionBTN()
    { 
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("url", "http://cms.vendor-portal.example/activity/view/list.do?did=" + YXConfigurationManager.did + "&ver=" + YXConfigurationManager.ver + "&os=1&pver=1");
        print("点击切换发现按钮");
        NativeManager.Instance().SendMessageToNative("Vision", dic);

    }


}
