/*
 * Controls the settings panel. Awake wires this object's own Button plus five others. Opening the
 * panel shows the logout button only when PlayerPrefs "LogInSucceed" is "True". Logging out resets
 * the uid, sends public parameters to native code, toggles the menu and closes the panel after 0.3
 * seconds. The about image is shown and hidden through its scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetBTN : MonoBehaviour {
	public static SetBTN _instance;
	public GameObject setCanvas;
	public Button backBtn;
	public Button startPageBtn;
	public Button aboutBtn;
	public Button quitBtn;

	public GameObject aboutBgRawImage;
	public Button aboutCloseBtn;

	void Awake() {
		_instance = this;

		GetComponent<Button> ().onClick.AddListener (() => {
			OnClickSetBTN();
		});

		backBtn.onClick.AddListener (() => {
			OnClickBackBtn ();
		});
		
		startPageBtn.onClick.AddListener (() => {
			OnClickStartPageBtn ();
		});

		aboutBtn.onClick.AddListener (() => {
			OnClickAboutBtn ();
		});

		quitBtn.onClick.AddListener (() => {
			OnClickQuitBtn ();
		});

		aboutCloseBtn.onClick.AddListener (() => {
			OnClickAboutCloseBtn ();
		});
	}

	public void OnClickSetBTN () {
		print("点击设置按钮  ");
		setCanvas.SetActive (true);

		// Visibility is checked on every open, so it follows the current login state.
		if (PlayerPrefs.GetString ("LogInSucceed") == "True") {
			quitBtn.gameObject.SetActive (true);
		} else {
			quitBtn.gameObject.SetActive (false);
		}
		
	}

	public void OnClickBackBtn () {
		setCanvas.SetActive (false);
	}

	public void OnClickStartPageBtn () {
		print("点击了启动首页TODO");
	}

	public void OnClickAboutBtn () {
		aboutBgRawImage.transform.localScale = Vector3.one;
	}

	public void OnClickQuitBtn () {
		print ("点击退出登录按钮");
		
		PlayerPrefs.SetString("LogInSucceed","Flase");
		
		// Uid is reset before the dictionary is built, so the "uid" entry carries the reset value.
		// The device id is sent MD5-hashed.
		YXConfigurationManager.Uid = "Unity";
		Dictionary<string,string> dic = new Dictionary<string, string>();
		dic.Add("did",CFramework.Encrypt.MD5(YXConfigurationManager.did));
		dic.Add("ver",YXConfigurationManager.ver);
		dic.Add("os","1");
		dic.Add("pver","1");
		dic.Add("channel","C0001");
		dic.Add("uid",YXConfigurationManager.Uid);
		
		CFramework.Singleton<NativeManager>.Instance().SendMessageToNative("PublicParam",dic);

		// A MenuBTN must exist in the scene, or FindObjectOfType returns null and this call
		// throws.
		FindObjectOfType<MenuBTN>().ClickMenuBTN();

		StartCoroutine(AutoCloseSetPanel());
	}

	public void OnClickAboutCloseBtn () {
		aboutBgRawImage.transform.localScale = Vector3.zero;
	}

	IEnumerator AutoCloseSetPanel()
	{
		yield return new WaitForSeconds(0.3f);
		OnClickBackBtn();
	}
}
