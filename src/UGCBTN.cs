/*
 * Starts a video upload through native code when logged in. Otherwise it opens login and shows a
 * hint asking the user to log in.
 */
using UnityEngine;

public class UGCBTN : MonoBehaviour {

	public void ClickUGBTN()
	{
        print("点击上传视频按钮");
		if(PlayerPrefs.GetString("LogInSucceed")=="True"){
            CFramework.Singleton<NativeManager>.Instance().SendMessageToNative("Upload", null);
        }else{
			CFramework.CDebug.LOG("没有登陆，打开登陆按钮");
            FindObjectOfType<LogBTN>().ClickLogBTN();
			NewLogInScript._instance.ShowHintGo(0,"请您先登陆");
		}
	}
}
