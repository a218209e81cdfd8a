/*
 * Runs the account management screen. Awake wires the back button and three change buttons. Start
 * fills in the stored nickname and masked phone number. Each change button shows its panel by
 * scaling it to one. Closing hides the canvas and switches menu elements, found by scene path, to
 * their logged-in look.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoChange : MonoBehaviour {
	public static UserInfoChange _instance;
	public GameObject canvas;							//账户管理界面背景
	public GameObject changeNickPanel;					//修改昵称界面
	public GameObject changePhonePanel;					//修改手机号界面
	public GameObject changePasswordPanel;				//修改密码界面
	public Button showBackFatherBtn;
	public Button nickChangeBtn;
	public Button phoneChangeBtn;
	public Button passwordChangeBtn;
	public Text showNickText;							//显示昵称的Text

	public Text showPhoneText;							//显示手机号码的Text

	void Awake () {
		_instance = this;

		showBackFatherBtn.onClick.AddListener (() => {
			OnClickShowBackFatherBtn ();
		});

		nickChangeBtn.onClick.AddListener (() => {
			OnClickNickChangeBtn ();
		});

		phoneChangeBtn.onClick.AddListener (() => {
			OnClickPhoneChangeBtn ();
		});

		passwordChangeBtn.onClick.AddListener (() => {
			OnClickPasswordChangeBtn ();
		});
	}

	void Start () {
		//将之前保存的昵称和手机号码进行显示
		if (YXConfigurationManager.Nick != null && YXConfigurationManager.Nick != string.Empty) {
			showNickText.text = YXConfigurationManager.Nick;
		}
		if (YXConfigurationManager.Phone != null && YXConfigurationManager.Phone != string.Empty) {
			ShowPhoneText(YXConfigurationManager.Phone);
		}
	
	}

	//账户管理界面上点击X按钮回退到个人主页
	public void OnClickShowBackFatherBtn () {
		canvas.SetActive (false);

		// GameObject.Find only finds active objects, so these menu paths must exist and be active
		// when the screen closes.
		GameObject.Find ("MenuCanvas/MenuPanel/ImageAndTextRoot/HeadImage").GetComponent<Image>().sprite = FindObjectOfType<MenuBTN>().logInHeadImage[1];
		GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/LogInStateText").transform.localScale=Vector3.zero;
		GameObject.Find ("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").transform.localScale=Vector3.one;
		// Only null falls back to the default name here. An empty nickname is shown as empty.
		if (YXConfigurationManager.Nick != null) {
			GameObject.Find ("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").GetComponent<Text>().text = YXConfigurationManager.Nick;
		} else {
			GameObject.Find ("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").GetComponent<Text>().text = "小花";
		}
		GameObject.Find ("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerLevelText").transform.localScale=Vector3.one;
		GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/LevelBgImage").transform.localScale=Vector3.one;
		GameObject.Find("MenuCanvas/MenuPanel/Menu/GoldBgImage").transform.localScale=Vector3.one;
	}

	//点击账户界面修改昵称按钮
	public void OnClickNickChangeBtn () {
		changeNickPanel.transform.localScale = Vector3.one;
	}

	//点击账户界面修改手机号按钮
	public void OnClickPhoneChangeBtn () {
		changePhonePanel.transform.localScale = Vector3.one;
	}

	//点击账户界面修改密码按钮
	public void OnClickPasswordChangeBtn () {
		changePasswordPanel.transform.localScale = Vector3.one;
	}

	//显示昵称
	public void ShowNickText (string str) {
		showNickText.text = str;
	}

	//显示手机号码
	public void ShowPhoneText (string str) {
		// Only 11-character numbers are masked; other lengths log a message and leave the Text
		// unchanged.
		if (str.Length == 11) {
			StringBuilder stringBuilder = new StringBuilder();
			for(int i=0;i<str.Length;i++)
			{
				// Positions 3 to 6 become asterisks, so "13812345678" shows as "138****5678".
				if(i>2&&i<7)
				{
					stringBuilder.Append("*");
				}
				else
				{
					stringBuilder.Append(str[i]);
				}
			}
			showPhoneText.text = stringBuilder.ToString();
		} else {
			print ("手机号码长度不够11位");
		}
	}
}
