/*
 * Gates the scanning screen behind a tap on a hint panel. Until that tap, Start turns off cloud
 * recognition and the flash buttons; the tap, or Start itself when the static clickHintPanel is
 * already set, runs ClickHintPanel. That reveals the bottom menu and scan controls, hides the back
 * button, then shows the guide page or starts cloud recognition, and finally deactivates the
 * panel.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;

public class HintPanel : MonoBehaviour {

	public static HintPanel _instance = null;
	public static bool clickHintPanel;
	private string playerPrefsValue = string.Empty;

	public CloudRecoBehaviour cloudRecoScript;

	public GameObject backButton;
	public GameObject backButtonFather;
	public GameObject flashButton;
	public GameObject flashButtonFather;
	public GameObject secretKey;
	public GameObject secretKeyFather;
	public GameObject normalCAP;
	public GameObject upload;

	public bool startReadyShow;

	public bool hadClick;
	void Awake () 
	{
		_instance = this;

		print ("rrrrrrrrrrr" + clickHintPanel);

	}

	// Use this for initialization
	void Start () 
	{

		if (clickHintPanel == true) 
		{
			ClickHintPanel();
		} 
		else 
		{
			cloudRecoScript.enabled = false;
			flashButton.SetActive(false);
			flashButtonFather.SetActive(false);
			// Only this path sets playerPrefsValue, so ClickHint is saved as True here and keeps
			// its initial value when Start clicks automatically.
			playerPrefsValue = "True";
		}

		gameObject.GetComponent<Button>().onClick.AddListener(() => { ClickHintPanel();});
	}

	//返回是否点击了提示框（因为热更新时做加载判断）
	public bool IsClickHintPanel()
	{
		if(hadClick == true)
		{
			return true;
		}
		return false;
	}
	//显示自定义提示框（判断是否之前点击并记录）
	public void ShowOrHideHintPanel()
	{
		// Does nothing before a click; unlike ClickHintPanel, it neither shows the bottom menu nor
		// offers the guide page.
		if (IsClickHintPanel ()) 
		{
			startReadyShow = true;
			// GameObject.Find returns null for missing or inactive objects, so CloudRecoTarget and
			// CloudRecognition must be active when this runs.
			GameObject.Find ("CloudRecoTarget").GetComponent<ImageTargetBehaviour> ().enabled = true;
			GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour> ().CloudRecoEnabled = true;
			GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour> ().enabled = true;
			
			flashButton.SetActive (true);
			flashButtonFather.SetActive (true);
			secretKey.transform.localScale = Vector3.one;
			secretKeyFather.transform.localScale = Vector3.one;
			normalCAP.transform.localScale = Vector3.one;
			upload.transform.localScale = Vector3.one;
			backButton.transform.localScale = Vector3.zero;
			backButtonFather.transform.localScale = Vector3.zero;
			gameObject.SetActive(false);
		}
	}
	//直接开始一code扫描
	public void OpenScanLine()
	{
		cloudRecoScript.enabled = true;
		GameObject.Find ("CloudRecoTarget").GetComponent<ImageTargetBehaviour> ().enabled = true;
		GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour> ().CloudRecoEnabled = true;
		GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour> ().enabled = true;
	}
	//点击提示框（隐藏一些按钮 开启一些功能）
	public void ClickHintPanel()
	{
		hadClick = true;
		startReadyShow = true;
		clickHintPanel = true;
		BottomMenu._instance.ShowBottomMenu ();
		flashButton.SetActive (true);
		flashButtonFather.SetActive (true);
		secretKey.transform.localScale = Vector3.one;
		secretKeyFather.transform.localScale = Vector3.one;
		normalCAP.transform.localScale = Vector3.one;
		upload.transform.localScale = Vector3.one;
		backButton.transform.localScale = Vector3.zero;
		backButtonFather.transform.localScale = Vector3.zero;
		//记录已经提示过
		PlayerPrefs.SetString ("ClickHint", playerPrefsValue);
		//第一次打开时会打开引导页（返回开启的样子只显示开始游戏）
		if(GameObject.Find("Canvas/GuidePage") != null && PlayerPrefs.GetString("GuidePage") != @"Once")
		{
			GuidePage._instance.ShowGuidePage();
		}
		else
		{
			//直接开启扫描
			OpenScanLine();
		}
		gameObject.SetActive (false);
	}
}
