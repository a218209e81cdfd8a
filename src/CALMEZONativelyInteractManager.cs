using UnityEngine;
using CFramework;

public class CALMEZONativelyInteractManager : CSingleton<CALMEZONativelyInteractManager>
{

    private CALMEZONativelyInteractManager() { }
    public bool isShowH5;
    // / <summary>
    // / Opens the web.   展示OPEN_QR之外的其他H5
    // / </summary>
    // / <param name="response">Response.</param>
   public void ShowH5(string response)
    {
        Debug.Log("YX_LOG_ShowH5Jsonnnnnnnnnn :" + response);
        // This only acts while isShowH5 is false and sets it true at the end, so repeat calls
        // return before reaching the host.
        if (isShowH5)
        {
            return;
        }
        Debug.Log("YX_LOG_ShowH5Json :" + response);
        ContentManager._instance.canShowLoading = false;
        CSingleton<CALMEZONativelyInteract>.Instance().ShowH5(response);
        CSingleton<YXFunction>.Instance().CloseCloudReco();
        CSingleton<YXFunction>.Instance().CloseFlash();
        // GameObject.Find returns null if this path is absent; the call then throws and isShowH5
        // stays false.
        GameObject.Find("CloudRecoTarget/VideoPlane").GetComponent<MediaPlayerCtrl>().Load(null);
        isShowH5 = true;
    }

    // / <summary>
    // / Closes the unity.
    // / </summary>
    // / <param name="response">Response.</param>
    // page 0 不注意在哪个界面 1 主页 2 AR 3 ARChange相机 4 个人中心
    public void CloseUnity(int page)
    {
        LeaveCardManager._instance.HideCopyPlane();
        // The host is asked to stop before recognition, flash, camera and content are closed here.
        CSingleton<CALMEZONativelyInteract>.Instance().CloseUnity(page);
        RedBallButton._instance.showButton(false);
        CSingleton<YXFunction>.Instance().CloseCloudReco();
        CSingleton<YXFunction>.Instance().CloseFlash();
        CSingleton<YXFunction>.Instance().CloseCameraDevice();
        // If no object is named ContentManager, this throws after the host was already told to
        // close.
        GameObject.Find("ContentManager").GetComponent<ContentManager>().CloseAll();
    }
    // / <summary>
    // / Ises the log in.
    // / @desc 是否登录
    // / @params:
    // / @return: 1：登录，0：未登录
    // / </summary>
    public int IsLogIn()
    {
        return CSingleton<CALMEZONativelyInteract>.Instance().IsLogIn();
    }

    // / <summary>
    // / Gets the lon lat.
    // / @desc: 获取地理位置经纬度
    // / @params:
    // / @return: string (xxx,xxx)
    // / </summary>
    public string GetLonLat()
    {
        return CSingleton<CALMEZONativelyInteract>.Instance().GetLonLat();
    }
}
