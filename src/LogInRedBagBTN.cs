/*
 * Handles the red-packet button. When PlayerPrefs holds True under LogInSucceed, it requests a
 * withdrawal from YXNet; otherwise it opens the login UI and shows a sign-in hint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using LitJson;

public class LogInRedBagBTN : MonoBehaviour
{
    private void Awake()
    {
		gameObject.GetComponent<Button> ().onClick.AddListener (() => {
			OnClickRedBagBtn ();
		});
    }

    /// <summary>
    /// 点击了登陆之后的红包
    /// </summary>
    public void OnClickRedBagBtn()
    {
        if (PlayerPrefs.GetString("LogInSucceed") == "True")
        {
            Singleton<YXNet>.Instance().WithdrawHB((YXWithdrawModel response) =>
			{
				if(response.result == 1)
				{
					// On result 1 the response's balance_url is sent to native code as the url
					// entry of a UIRedPacket message.
					Dictionary<string, string> jsonString = new  Dictionary<string, string>();
					jsonString.Add("url", response.body.balance_url);
					Singleton<NativeManager>.Instance().SendMessageToNative("UIRedPacket", jsonString);
				}
				else{
					print("请求红包失败" + response.message);
				}
			});
        }
        else
        {
            CDebug.LOG("点击红包没有登陆，打开登陆按钮");
            FindObjectOfType<LogBTN>().ClickLogBTN();
            NewLogInScript._instance.ShowHintGo(0, "请您先登陆");
        }
    }
}
