/*
 * Runs the password-reset panel. Requesting a code for the phone number starts a 60-second
 * countdown in Update, and the code button stays disabled while it runs. Saving checks the trimmed
 * lengths of the phone (11), the code (4) and the new password (6). It refuses once the countdown
 * has expired, then sends the reset request and closes the panel after a success. The flags
 * isClickGetVerificationCodeBtn, timeOver and timer are shared between the click handlers, Update
 * and the close routine. Hints appear through ShowHintGo and hide themselves after 1.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class NewChangePasswordPanel : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake; SafeAboutPanel reaches this panel through it to prefill the phone field,
	/// so it stays null until this object has woken.
	/// </summary>
	public static NewChangePasswordPanel _instance;
	/// <summary>
	/// ShowHintGo picks a sprite from this array by index. This class uses 0 for local length
	/// errors and 2 for timeouts and server replies.
	/// </summary>
	public Sprite[]hintImages;
	public Image hintImage;
	public Text hintText;
	 
	public InputField phoneNumInputField;
	public InputField verificationInputField;
	 
	public InputField newPasswordInputField;
	public Button getVericationCodeBtn;
	 
	public Button saveButton;
	public Button closeFatherBtn;

	/// <summary>
	/// The countdown runs while the first flag is set. The second flag is raised when the countdown
	/// reaches zero or the panel closes, and while it is raised, saving is refused.
	/// </summary>
	private bool isClickGetVerificationCodeBtn=false;
	private bool timeOver=false;
        private float timer=0f;

	private void Awake()
	{
		_instance=this;
		getVericationCodeBtn.onClick.AddListener(()=>
			{
				OnClickGetVerification();
			});
		saveButton.onClick.AddListener(()=>
			{
				OnClickSaveBtn();
			});
		closeFatherBtn.onClick.AddListener(()=>
			{
				OnClickCloseFatherBtn();
			});
	}
	 
	// Update is called once per frame
	void Update () 
	{
		if(isClickGetVerificationCodeBtn)
		{
			timer+=Time.deltaTime;
			// Example: timer 12.7 truncates to 12, giving countDown 48 and the label "(48秒)重新获取".
			// Once timer reaches 60.0, countDown is 0 and the button is restored.
			int countDown=60-(int)timer;
			if(countDown<=0)
			{
				isClickGetVerificationCodeBtn=false;
				getVericationCodeBtn.GetComponent<Button>().interactable=true;
				timeOver=true;
				timer=0;
				getVericationCodeBtn.GetComponent<Text>().text="获取验证码";
			}
			else
			{
				getVericationCodeBtn.GetComponent<Text>().text="("+countDown+"秒)重新获取";
			}
		}
	}
	 
	public void OnClickCloseFatherBtn()
	{
		// Hides the panel by scaling it to zero without deactivating it, so Update keeps running;
		// clearing the flag below is what stops the countdown.
		transform.localScale=Vector3.zero;
		print("sssssssssssssssskkkkkkkk");
		isClickGetVerificationCodeBtn=false;
		getVericationCodeBtn.GetComponent<Button>().interactable=true;
		// Because closing raises timeOver, a save after reopening is refused until a new code
		// request succeeds.
		timeOver=true;
		timer=0;
		getVericationCodeBtn.GetComponent<Text>().text="获取验证码";
		ResetInputField(this.phoneNumInputField);
		ResetInputField(this.verificationInputField);
		ResetInputField(this.newPasswordInputField);
	}

	public void OnClickSaveBtn()
	{
		string phoneString= phoneNumInputField.text.Trim();
		string verificationString=verificationInputField.text.Trim();
		string newPasswordString=newPasswordInputField.text.Trim();
		// VerifyStr's own message is only tested for emptiness; the hint shows a separate text.
		// Lengths are counted after Trim, so spaces do not count.
		if(VerifyStr(11,phoneString,"手机号不能少于11位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"手机号少于11位");
			return;
		}
		if(VerifyStr(4,verificationString,"验证码不能少于4位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"验证码少于4位");
			return;
		}
		if(VerifyStr(6,newPasswordString,"新密码少于6位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"新密码不能少于6位");
			return;
		}
		// Blocks a save when the 60 s window has run out, or when the panel was closed, since the
		// last successful code request.
		if(timeOver==true)
		{
			hintText.fontSize=28;
			ShowHintGo(2,"请求超时");
			return;
		}
		// Resets the countdown before the request is sent, so the code button is usable again
		// whatever the reply turns out to be.
		getVericationCodeBtn.GetComponent<Text>().text="获取验证码";
		isClickGetVerificationCodeBtn=false;
		getVericationCodeBtn.GetComponent<Button>().interactable=true;
		timer=0;
		// A result of 1 counts as success; the panel then closes 1.6 s later through
		// AutoBackLogInPanel. Any other result shows the server's message.
		CFramework.Singleton<YXNet>.Instance().ResetPWD(phoneString,verificationString,newPasswordString,
		(BaseModel resetPasswordModel)=>{
			if(resetPasswordModel.result==1)
			{
				print("密码更改成功");
				hintText.fontSize=28;
				ShowHintGo(2,"密码更改成功");
				StartCoroutine(AutoBackLogInPanel(phoneString,newPasswordString));
			}
			else
			{
				hintText.fontSize=26;
				ShowHintGo(2,resetPasswordModel.message);
			}
		});
	}

	public void OnClickGetVerification()
	{
		string phoneString= phoneNumInputField.text.Trim();
		if(VerifyStr(11,phoneString,"手机号不能少于11位")!=string.Empty)
		{
			hintText.fontSize=26;
			ShowHintGo(0,"手机号不能少于11位");
			return;
		}
		// The second argument is "02" here; the phone-change panel passes "03" to the same call.
		CFramework.Singleton<YXNet>.Instance().GetVcode(phoneString,"02",
		(BaseModel getVerificationModel) => {
		if(getVerificationModel.result==1)
		{
			isClickGetVerificationCodeBtn=true;
			getVericationCodeBtn.GetComponent<Button>().interactable=false;
			timeOver=false;
			// The server message shows on the button only until the next Update replaces it with
			// the countdown text.
			getVericationCodeBtn.GetComponent<Text>().text=getVerificationModel.message;
			hintText.fontSize=28;
			ShowHintGo(2,getVerificationModel.message);
		}else{
			timeOver=false;
			hintText.fontSize=26;
			ShowHintGo(2,getVerificationModel.message);;
			}
		});
	}

	/// <summary>
	/// Returns outstring when input has fewer than num characters, otherwise an empty string.
	/// Example: "1381234" (7 characters) against num 11 returns the message.
	/// </summary>
	public string VerifyStr(int num ,string input,string outstring)
	{
		if(input.Length<num)
		{
			return outstring;
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Sizes the hint image to the chosen sprite's texture in pixels. An index outside 0–2 keeps
	/// the previous sprite. The hide coroutine is stopped and started again by name, since
	/// StopCoroutine with a string only stops coroutines started with a string, so each call gets a
	/// full 1.5 s.
	/// </summary>
	public void ShowHintGo(int imageIndex , string str)
	{
		hintImage.gameObject.transform.localScale=Vector3.one;
		if(imageIndex==0)
		{
			int width=hintImages[0].texture.width;
			int height=hintImages[0].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image>().sprite=hintImages[0];
		}
		else if(imageIndex==1)
		{
			int width=hintImages[1].texture.width;
			int height=hintImages[1].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image>().sprite=hintImages[1];
		}
		else if(imageIndex==2)
		{
			int width=hintImages[2].texture.width;
			int height=hintImages[2].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image>().sprite=hintImages[2];
		}
		hintText.text=str;
		StopCoroutine("HideHintGo");
		StartCoroutine("HideHintGo");
	}

	private IEnumerator HideHintGo()
	{
		yield return new WaitForSeconds(1.5f);
		hintImage.gameObject.transform.localScale=Vector3.zero;
		hintText.text=string.Empty;
	}

	/// <summary>
	/// Waits 1.6 s, just past the 1.5 s hint, then closes through OnClickCloseFatherBtn, which also
	/// clears the three fields.
	/// </summary>
	private IEnumerator AutoBackLogInPanel(string phone ,string password)
	{
		yield return new WaitForSeconds(1.6f);
		OnClickCloseFatherBtn();
	}
	public void ResetInputField(InputField inputFieldTemp)
	{
		inputFieldTemp.text=string.Empty;
	}
}
