/*
 * Runs the phone-number change panel. A successful code request (type "03") starts a 60-second
 * countdown in Update and disables the code button. Saving checks the phone (11) and code (4)
 * lengths and sends the change request. On success it stores the new number in
 * YXConfigurationManager.Phone. Closing hides the panel, resets the countdown and fields, and
 * copies the stored phone into SafeAboutPanel's label, so a successful change shows there. Hints
 * use the same 1.5 s auto-hide as the password panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class NewChangePhonePanel : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake so other scripts can reach this panel.
	/// </summary>
	public static NewChangePhonePanel _instance;
        public Sprite[] hintImages;

        public Button closeFatherBtn;
        public Button getVerificationBtn;
        public Button saveBtn;
	public InputField phoneInputField;
	public InputField verificationInputField;
	public Image hintImage;
	public Text hintText;

	/// <summary>
	/// Shared by Update, the click handlers and the close routine: the countdown runs while the
	/// first flag is set, and timer holds the seconds elapsed.
	/// </summary>
	private bool isClickGetVerificationCodeBtn=false;
	private bool timeOver=false;
        private float timer=0f;
	// Use this for initialization
	public void Awake()
	{
		_instance=this;
		closeFatherBtn.onClick.AddListener(()=>
			{
				OnClickCloseFatherBtn();
			});
		getVerificationBtn.onClick.AddListener(()=>
			{
				OnClickGetVerificationBtn();
			});
		saveBtn.onClick.AddListener(()=>
			{
				OnClickSaveBtn();
			});
	}
	 
	// Update is called once per frame
	void Update () 
	{
		if(isClickGetVerificationCodeBtn)
		{
			timer+=Time.deltaTime;
			// Example: timer 59.4 gives countDown 1; at 60.0 it gives 0, and the button is
			// re-enabled with its original label.
			int countDown=60-(int)timer;
			if(countDown<=0)
			{
				isClickGetVerificationCodeBtn=false;
				timeOver=true;
				timer=0;
				getVerificationBtn.GetComponent<Button>().interactable=true;
				getVerificationBtn.GetComponent<Text>().text="获取验证码";
			}	
			else
			{
				getVerificationBtn.GetComponent<Text>().text="("+countDown+"秒)获取验证码";
			}
		}
	}
	 
	/// <summary>
	/// Uses SafeAboutPanel._instance, so that panel must have woken before this runs.
	/// </summary>
	public void OnClickCloseFatherBtn()
	{
                gameObject.transform.localScale=Vector3.zero;
		isClickGetVerificationCodeBtn=false;
		timeOver=true;
		timer=0;
		getVerificationBtn.GetComponent<Button>().interactable=true;
		getVerificationBtn.GetComponent<Text>().text="获取验证码";
		ResetInputField(phoneInputField);
		ResetInputField(verificationInputField);
                SafeAboutPanel._instance.showPhoneText.text = YXConfigurationManager.Phone;
	}
	 
	 
	public void OnClickGetVerificationBtn()
	{
        // The text is not trimmed, so spaces count toward the 11 characters.
        string phoneNum=phoneInputField.text;
		if(VerifyStr(11,phoneNum,"手机号码不能少于11位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"手机号少于11位");
			return;
		}
		CFramework.Singleton<YXNet>.Instance().GetVcode(phoneNum,"03",
		(BaseModel response)=>{
			if(response.result==1)
			{
			    isClickGetVerificationCodeBtn=true;
			    timeOver=false;
			    getVerificationBtn.GetComponent<Button>().interactable=false;
			    // This fixed label lasts only until the next Update overwrites it with the
			    // countdown.
			    getVerificationBtn.GetComponent<Text>().text="验证成功";
				hintText.fontSize=26;
			    ShowHintGo(2,response.message);;
			}
			else
			{
                   hintText.fontSize=26;
                   ShowHintGo(2,response.message);
			 }
               });
	}
	 
	public void OnClickSaveBtn()
	{
		string phoneStr=phoneInputField.text;
		string verificationStr=verificationInputField.text;
		if(VerifyStr(11,phoneStr,"手机号码不能少于11位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"手机号码少于11位");
                        return;
		}
		if(VerifyStr(4,verificationStr,"验证码不能少于4位")!=string.Empty)
		{
			hintText.fontSize=28;
			ShowHintGo(0,"验证码少于4位");
                        return;
		}
		// The new number is written to YXConfigurationManager.Phone only when the result is 1;
		// OnClickCloseFatherBtn later shows it on SafeAboutPanel.
		CFramework.Singleton<YXNet>.Instance().ResetPhoneNum(phoneStr,verificationStr,
		(BaseModel response) => {
			if(response.result==1)
			{
			YXConfigurationManager.Phone=phoneStr;
			hintText.fontSize=26;
			ShowHintGo(0,response.message);
			}
			else
			{
			hintText.fontSize=28;
			ShowHintGo(0,response.message);
			}
		});
		// These lines run after ResetPhoneNum returns, outside the callback, so the countdown
		// stops whatever the reply says.
		isClickGetVerificationCodeBtn=false;
		timeOver=true;
		timer=0;
		getVerificationBtn.GetComponent<Button>().interactable=true;
		getVerificationBtn.GetComponent<Text>().text="获取验证码";
	}

	/// <summary>
	/// Returns outstring when input is shorter than num, otherwise an empty string; callers only
	/// test for emptiness.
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
	/// Sizes the hint image to the chosen sprite's texture. Stopping and restarting the coroutine
	/// by name gives each hint a full 1.5 s.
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
	/// Waits 1.6 s, then closes the panel through OnClickCloseFatherBtn.
	/// </summary>
	private IEnumerator AutoBackLogInPanel(string phone ,string password)
	{
		yield return new WaitForSeconds(1.6f);
		OnClickCloseFatherBtn();
	}
	 
	/// <summary>
	/// Clears the field's text; used when the panel closes.
	/// </summary>
	public void ResetInputField(InputField inputFieldTemp)
	{
		inputFieldTemp.text=string.Empty;
	}
}
