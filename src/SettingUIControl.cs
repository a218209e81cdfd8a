/*
 * Sets up the settings screen when its BaseUIControl receives InitData. InitUI finds buttons by
 * transform path and attaches listeners, and UpdateData does nothing. Logging out resets the uid,
 * sends public parameters to native code, tells the eMenu UI a "LogOut" occurred, and closes the
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingUIControl : CFramework.BaseUIControl
{
	public override void InitData(object param)
	{
		// InitUI only adds listeners, so each InitData call adds another set of handlers.
		InitUI();
	}

	public override void UpdateData(object param)
	{


	}


	private void InitUI()
	{
		//返回按钮
		transform.Find("SetBg/SetBackBtnShow/SetFatherBtn").GetComponent<Button>().onClick.AddListener(() =>
			{
				Close();
			});

		//关于按钮
		transform.Find("SetBg/AboutBtn").GetComponent<Button>().onClick.AddListener(() =>
			{
				transform.Find("SetBg/AboutBgRawImage").gameObject.SetActive(true);
			});
		transform.Find("SetBg/AboutBtn").GetComponent<Button>().onClick.AddListener(() =>
			{
				transform.Find("SetBg/AboutBgRawImage").gameObject.SetActive(true);
			});

		transform.Find("SetBg/AboutBgRawImage/AboutCloseBtn").GetComponent<Button>().onClick.AddListener(() =>
			{
			transform.Find("SetBg/AboutBgRawImage").gameObject.SetActive(false);
			});

		// Login state is read once at init. A screen built while logged out keeps the quit button
		// hidden even after a later login.
		if(!PlayerPrefs.GetString ("LogInSucceed").Equals("True"))
		{
			transform.Find("SetBg/QuitBtn").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("SetBg/QuitBtn").GetComponent<Button>().onClick.AddListener(() =>
				{
					PlayerPrefs.SetString("LogInSucceed","Flase");

					YXConfigurationManager.Uid = "Unity";
					Dictionary<string,string> dic = new Dictionary<string, string>();
					// The device id is MD5-hashed, and "uid" carries the value reset just above.
					dic.Add("did",CFramework.Encrypt.MD5(YXConfigurationManager.did));
					dic.Add("ver",YXConfigurationManager.ver);
					dic.Add("os","1");
					dic.Add("pver","1");
					dic.Add("channel","C0001");
					dic.Add("uid",YXConfigurationManager.Uid);

					CFramework.Singleton<NativeManager>.Instance().SendMessageToNative("PublicParam",dic);

					// GUIManager routes this data to the menu UI so it can reflect the logout.
					Dictionary<string, object> data = new Dictionary<string, object>();
					data.Add("type","LogOut");
					CFramework.MonoSingleton<GUIManager>.Instance().UpDateUI(GUIDefine.GUIEnum.eMenu, data);

					Close();
				});
		}

	}

}
