/*
 * Drives the registration panel. Awake wires the buttons. A successful code request starts a
 * 60-second countdown, which Update runs on the request button's label. The register click checks
 * four fields before calling YXNet.Register. The countdown fields are shared by Update, the code
 * callback, close and register, and each of those paths sets them back. Hints appear in hintText,
 * and ResetHintText clears and hides them 1.5 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RegisterPanel : MonoBehaviour {
	/// <summary>
	/// Awake overwrites this with the component it runs on, so the last panel to wake is the one
	/// recorded.
	/// </summary>
	public static RegisterPanel _instance;
	public GameObject closeFatherBtn;					
	public GameObject phoneNumInputFieldText;			
	public GameObject verificationInputFieldText;		
	public GameObject nickNameInputFieldText;			
	public GameObject getVerificationCodeBtn;			
	public GameObject getVerificationCodeText;			
	public GameObject passwordInputFieldText;			
	public GameObject agreeTextBtn;						
	public GameObject registerBtn;						
    public GameObject hintText;                         
    /// <summary>
    /// While this is true, Update counts down on the request button.
    /// </summary>
    private bool isClickGetVerificationCodeBtn =false;   
    /// <summary>
    /// While this is true, registration is refused with a prompt to request a code. Only the
    /// GetVcode callback clears it.
    /// </summary>
    private bool timeOver = true;                       
    /// <summary>
    /// Seconds elapsed since the countdown started. It is reset to 0 wherever the countdown stops.
    /// </summary>
    private float timer;                               

	/// <summary>
	/// The getter returns the recorded instance. The setter discards any value assigned to it.
	/// </summary>
	public static RegisterPanel GetInstance  {
		get {
			if(_instance == null) {
				_instance = new RegisterPanel();
			}
			return _instance;
		}
		set
		{ }
	
	}

	/// <summary>
	/// Each referenced button object must carry a Button component, or AddListener throws on the
	/// null result.
	/// </summary>
	void Awake () {
		_instance = this;
		closeFatherBtn.GetComponent<Button> ().onClick.AddListener (() => 
		{ 
			OnClickCloseFatherBtn ();
		}
		);


		getVerificationCodeBtn.GetComponent<Button> ().onClick.AddListener (() => 
		{ 
			OnClickGetVerificationCodeBtn ();
		}
		);

		registerBtn.GetComponent<Button> ().onClick.AddListener (() => 
		{ 
			OnClickRegisterBtn ();
		}
		);

		agreeTextBtn.GetComponent<Button> ().onClick.AddListener (() => 
		{ 
			// The agreement button only logs a message.
			print("点击同意用户协议按钮");
		}
		);
	}

	void Update () {
        if (isClickGetVerificationCodeBtn) {
            timer += Time.deltaTime;                          
            // Remaining seconds come from the truncated elapsed time. For example, after 12.7 s
            // (int)timer is 12, so the label reads 48.
            int showTime = 60 - (int)timer;                      
            // Once 60 or more seconds have passed, the button is re-enabled and its label
            // restored. timeOver is set again, so a fresh code must be requested before
            // registering.
            if( showTime<=0) {                                
                isClickGetVerificationCodeBtn = false;          
                timeOver = true;                                
                timer = 0;                                      
				getVerificationCodeBtn.GetComponent<Button> ().interactable = true;
                getVerificationCodeText.GetComponent<Text>().text = "获取验证码"; 
            }
            else
            {														
				getVerificationCodeText.GetComponent<Text>().text = showTime+" 秒";  
            }
        }
    }

	public void OnClickCloseFatherBtn() {
		// The panel is hidden by scaling it to zero, not by deactivating it. Update keeps running,
		// so the countdown state must be cleared here.
		gameObject.transform.localScale = Vector3.zero;
        isClickGetVerificationCodeBtn = false;                         
        timeOver = true;                                               
        timer = 0;                                                   
        getVerificationCodeBtn.GetComponent<Button> ().interactable = true;
        getVerificationCodeText.GetComponent<Text>().text ="获取验证码"; 

		// Each *InputFieldText object is the Text child of an InputField. The InputField itself
		// sits on the parent and is the one cleared.
		ResetInputField(phoneNumInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
		ResetInputField(verificationInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
		ResetInputField(nickNameInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
		ResetInputField(passwordInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
	}

	public void OnClickGetVerificationCodeBtn () {
        
        // The phone number is read from the displayed Text child. If that component is missing,
        // the click does nothing.
        if (phoneNumInputFieldText.GetComponent<Text> () != null) {
			string phoneNum = phoneNumInputFieldText.GetComponent<Text> ().text.Trim();
			// VerifyStr only checks length, so any 11 or more characters after trimming pass.
			if (VerifyStr (11, phoneNum, "手机号不能少于11位") != string.Empty) {
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "手机号不能少于11位";
				StartCoroutine(ResetHintText());
				return;
			} else {
				// The callback runs when the request completes. A result of 1 starts the countdown
				// and disables the button; any other result shows the server's message.
				CFramework.Singleton<YXNet>.Instance().GetVcode(phoneNum, "01", getVerificationModel =>
				 {
					 if(getVerificationModel.result == 1){
                         isClickGetVerificationCodeBtn = true;                            //点击了获取验证码
                         timeOver = false;                                                //时间没有结束
                         getVerificationCodeBtn.GetComponent<Button>().interactable = false;     //将获取验证码按钮设置为不可用
						 getVerificationCodeText.GetComponent<Text>().text = "验证成功";
						
						 hintText.SetActive(true);
						 hintText.GetComponent<Text>().text = "验证成功";
						 StartCoroutine(ResetHintText());
                     }else{
						 // This branch also clears timeOver. A later register click then passes
						 // the request check even though the request failed.
						 timeOver = false;
						 hintText.SetActive(true);
						 hintText.GetComponent<Text>().text = getVerificationModel.message; 
						 StartCoroutine(ResetHintText());
						 return;
                    }
				 });
			}
		}
	}

	/// <summary>
	/// Fields are checked in order: phone, code, nickname, password. The first failure shows its
	/// hint and stops.
	/// </summary>
	public void OnClickRegisterBtn () {
		if (phoneNumInputFieldText.GetComponent<Text> () != null && verificationInputFieldText.GetComponent<Text> () != null && nickNameInputFieldText.GetComponent<Text> () != null && passwordInputFieldText.GetComponent<Text> () != null) {
			string phoneNum = phoneNumInputFieldText.GetComponent<Text> ().text.Trim();
			string verification = verificationInputFieldText.GetComponent<Text> ().text.Trim();
			string nickName = nickNameInputFieldText.GetComponent<Text> ().text.Trim();
			// The password is taken from the parent InputField's text, not the child Text. For a
			// password-type field, the child Text displays mask characters.
			string password = passwordInputFieldText.transform.parent.GetComponent<InputField>().text.Trim();

			if (VerifyStr (11, phoneNum, "手机号不能少于11位") != string.Empty) {
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "手机号不能少于11位";
				StartCoroutine(ResetHintText());
				return;
			}
			if (VerifyStr (4, verification, "验证码不能少于4位") != string.Empty) {
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "验证码不能少于4位";
                StartCoroutine(ResetHintText());
				return;
			}
			// A minimum length of 1 on the trimmed nickname means it only has to be non-empty.
			if (VerifyStr (1, nickName, "昵称不能为空") != string.Empty) {
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "昵称不能为空";
                StartCoroutine(ResetHintText());
				return;
			}
			if (VerifyStr (6, password, "密码不能少于6位") != string.Empty) {
				
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "密码不能少于6位";
                StartCoroutine(ResetHintText());
				return;
			}
			
			
			// timeOver still being true means no code request has answered since the last reset.
			if (timeOver) {
				
				hintText.SetActive (true);
				hintText.GetComponent<Text>().text = "请获取验证码";
                StartCoroutine(ResetHintText());
				return;
			}
            // The countdown is stopped and the button restored before the request is sent. The
            // block after this if then sets timeOver again.
            getVerificationCodeText.GetComponent<Text>().text = "获取验证码";   
            isClickGetVerificationCodeBtn = false;                                 
			getVerificationCodeBtn.GetComponent<Button>().interactable = true;     
            timer = 0;                                                           
            // The arguments go in this order: phone, code, password, nickname. Both outcomes show
            // the server's message to the user.
            CFramework.Singleton<YXNet>.Instance().Register(phoneNum, verification, password, nickName, 
				registerModel => {
					if(registerModel.result == 1) {
						print("注册成功");

						
						hintText.SetActive (true);
						hintText.GetComponent<Text>().text = registerModel.message;
						StartCoroutine(ResetHintText());
					}else {
						print("注册失败");
						
						hintText.SetActive (true);
						hintText.GetComponent<Text>().text = registerModel.message;
						StartCoroutine(ResetHintText());
					}
			});
		}
        // Runs when validation passes or a Text component is missing: it resets the countdown and
        // sets timeOver, so a new code must be requested.
        isClickGetVerificationCodeBtn = false;                                 
        timeOver = true;                                                     
        timer = 0;                                                          
		getVerificationCodeBtn.GetComponent<Button>().interactable = true;     
        getVerificationCodeText.GetComponent<Text>().text = "获取验证码";   
    }

	/// <summary>
	/// Returns outstring when input is shorter than num, and string.Empty otherwise. Callers test
	/// the result against string.Empty. A null input throws on Length.
	/// </summary>
	public string VerifyStr(int num,string input,string outstring)  
	{  
		
		if (input.Length < num) {
			return outstring;
		}
		return string.Empty;
		
	}

	IEnumerator ResetHintText()
	{
		yield return new WaitForSeconds(1.5f);
		hintText.GetComponent<Text> ().text = string.Empty;
		hintText.SetActive (false);
	}

	public void ResetInputField(InputField inputFieldTemp)
	{
		
		inputFieldTemp.text = string.Empty;
	}
}
