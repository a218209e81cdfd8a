/*
 * Runs the phone-and-password login dialog. Awake finds every widget by scene path, stores the
 * static _instance and wires the buttons. The login button checks input lengths locally before
 * calling the network login. On success it saves "True" under LogInSucceed in PlayerPrefs, clears
 * the fields, shows a hint, and after 1.6 s closes the whole canvas, which tells the menu to
 * switch to its logged-in or logged-out view. The register and forgot-password buttons copy a
 * phone entry of at least 11 characters into those panels, then reveal them by scale.
 */
using UnityEngine;
using Vuforia;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Ionic.Zlib;
using CFramework;


public class NewLogInScript : MonoBehaviour { 
    //设定一个静态的标记
    public static bool succeedLogIn = false;
    /// <summary>
    /// Hint sprites chosen by ShowHintGo: index 0 is for a short phone or a long server message, 1
    /// for a short password, and 2 for success or a short server message, so at least three are
    /// needed.
    /// </summary>
    public Sprite[] hintImages;


    /// <summary>
    /// Awake reassigns this and the other widget fields with GameObject.Find, replacing any
    /// Inspector values, so each object must be active and uniquely named at that moment.
    /// </summary>
    public GameObject logInCavas;
    public GameObject registerPanel;
    public GameObject forgetPasswordPanel;

    public Button closeFatherBtn;
    public Button closeShowForInputField;

    public InputField phoneInputField;
    public Text phoneInputFieldText;
    public InputField passwordInputField;
    public Text passwordInputFieldText;
    public Button logInBtn;

    public Button phoneRegisterBtn;
    public Button forgetwordBtn;

    public Image hintImage;
    public Text hintText;

    public Sprite[] logInHeadImage;

    /// <summary>
    /// Cached only when an Animator is on this object; otherwise it stays null.
    /// </summary>
    private Animator anima;
    private TouchScreenKeyboard phoneKeyBoard;
    private bool openPhoneKeyBoard = false;
    private bool forPhoneText = false;
    private TouchScreenKeyboard passwordKeyBoard;
    private bool openPasswordKeyBoard = false;
    private bool forPasswordText = false;

    private GameObject goGoldBgImage;
    private bool goldHidden = false;
    private float timer = 0.0f;
    private bool closeAnima = false;
    private float closeTime = 0.0f;
    private bool isClickCloseBtn = false;

    void Awake()
    {
        // The static reference lets other scripts reach this dialog; a later instance's Awake
        // replaces it.
        _instance = this;
        logInCavas = transform.root.gameObject;
        registerPanel = GameObject.Find("RegisterPanel");
        forgetPasswordPanel = GameObject.Find("ForgetPasswordPanel");
        closeFatherBtn = GameObject.Find("LogInCloseShow/CloseFatherBtn").GetComponent<Button>();
        phoneInputField = GameObject.Find("PhoneInputImage/PhoneInputField").GetComponent<InputField>();
        phoneInputFieldText = GameObject.Find("PhoneInputImage/PhoneInputField/Text").GetComponent<Text>();
        passwordInputField = GameObject.Find("PasswordInputImage/PasswordInputField").GetComponent<InputField>();
        passwordInputFieldText = GameObject.Find("PasswordInputImage/PasswordInputField/Text").GetComponent<Text>();
        logInBtn = GameObject.Find("LogInBtn").GetComponent<Button>();
        phoneRegisterBtn = GameObject.Find("PhoneText/PhoneRegisterBtn").GetComponent<Button>();
        forgetwordBtn = GameObject.Find("ForgetWordText/ForgetWordBtn").GetComponent<Button>();
        hintImage = GameObject.Find("LogInHintImage").GetComponent<Image>();
        hintText = GameObject.Find("LogInHintImage/Text").GetComponent<Text>();
        // The hint starts hidden at zero scale, and ShowHintGo restores it to scale one.
        hintImage.gameObject.transform.localScale = Vector3.zero;

        goGoldBgImage = GameObject.Find("MenuCanvas/MenuPanel/Menu/GoldBgImage");

        closeFatherBtn.onClick.AddListener(() =>
        {
            print("登录下的关闭按钮");
            OnClickCloseFatherBtn();
        });
        logInBtn.onClick.AddListener(() =>
        {
            print("登录按钮");
            OnClickLogInBtn();
        });
        phoneRegisterBtn.onClick.AddListener(() =>
        {
            print("注册手机号按钮被点击");
            OnClickPhoneRegisterBtn();
        });
        forgetwordBtn.onClick.AddListener(() =>
        {
            print("忘记密码按钮被点击");
            OnClickForgetwordBtn();
        });

        if (GetComponent<Animator>() != null)
        {
            anima = GetComponent<Animator>();
        }
    }

	// Use this for initialization
	void Start () {
        // Routes pointer clicks on the two input fields to the handlers below, which only log when
        // the sender is the matching field.
        EventTriggerListener.Get(phoneInputField.gameObject).OnClick = OnClickPhoneInputField;
        EventTriggerListener.Get(passwordInputField.gameObject).OnClick = OnClickPasswordInputField;
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// 播放金币动画
    /// </summary>
    private void PlayGoldAnimation()
    {
        // Same blink as the menu button: a toggle every 0.3 s of accumulated Time.deltaTime,
        // ending after 2 s with the gold image at full scale. It must be called once per frame
        // while isClickCloseBtn is set.
        if (isClickCloseBtn)
        {
            //计算播完金币动画的时间
            closeTime += Time.deltaTime;

            //用于播放一个动画
            timer += Time.deltaTime;
            if (timer > 0.3f)
            {
                goldHidden = !goldHidden;
                timer = 0.0f;
            }
        }
        else
        {
            return;
        }

        //播放动画
        if (goldHidden)
        {
            goGoldBgImage.transform.localScale = Vector3.zero;
        }
        else if (!goldHidden)
        {
            goGoldBgImage.transform.localScale = Vector3.one;
        }

        //关闭动画
        if (closeTime > 2.0f)
        {
            isClickCloseBtn = false;
            timer = 0.0f;
            closeTime = 0.0f;
            goGoldBgImage.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClickCloseFatherBtn()
    {
        // The root is deactivated first, and deactivating it stops coroutines running on this
        // object, including a pending HideHintGo.
        transform.root.gameObject.SetActive(false);
        print("普通关闭");
        // The menu update follows the saved flag, not succeedLogIn, so a login saved in an earlier
        // session also produces the logged-in view.
        if (PlayerPrefs.GetString("LogInSucceed") == "True")
        {
            // Sets the flag that PlayGoldAnimation checks before blinking.
            isClickCloseBtn = true;
            GUIManager.Instance().UpDateUI(GUIDefine.GUIEnum.eMenu, new Dictionary<string, object>()
            {
                          {"type","LogIn"},
            });
        }
        else
        {
            GUIManager.Instance().UpDateUI(GUIDefine.GUIEnum.eMenu, new Dictionary<string, object>()
            {
                          {"type","LogOut"},
            });
        }
    }

    /// <summary>
    /// 显示键盘输出框关闭按钮
    /// </summary>
    public void OnClickCloseShowForInputField()
    {
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void OnClickLogInBtn()
    {
        // Both inputs are trimmed, so spaces around the text do not count toward the length
        // checks.
        string phoneNum = phoneInputField.text.Trim();
        
        
        string password = passwordInputField.text.Trim();

        print(phoneNum);
        // VerifyStr returns the message when the input is too short and an empty string otherwise,
        // so a non-empty result means failure. Only length is checked. Example: "1380013" has 7
        // characters, fewer than 11, so the phone hint shows and no request is sent.
        if (VerifyStr(11, phoneNum, "手机号不能少于11位") != string.Empty)
        {
            hintText.fontSize = 26;
            ShowHintGo(0, "手机号不能少于11位");
            return;
        }
        else if (VerifyStr(6, password, "密码不能少于6位") != string.Empty)
        {
            // A password passes with 6 or more characters after trimming; the phone check runs
            // first, so one click shows at most one hint.
            hintText.fontSize = 28;
            ShowHintGo(1, "密码错误\n提示：密码6位有效");
            return;
        }
        else
        {
            //调用登录接口
            Singleton<YXNet>.Instance().LogIn(phoneNum, password, (logInModel) =>
            {
                // The callback treats result 1 as success and any other value as failure.
                if (logInModel.result == 1)
                {
                    print("登录成功");
                    // Both the static flag and PlayerPrefs are set, but the close path and the
                    // menu read only the PlayerPrefs value.
                    NewLogInScript.succeedLogIn = true;
                    PlayerPrefs.SetString("LogInSucceed", "True");
                    ResetInputField(phoneInputField);
                    ResetInputField(passwordInputField);
                    hintText.fontSize = 28;
                    ShowHintGo(2, "登录成功");
                    // Closes the dialog after 1.6 s, just after HideHintGo has hidden the success
                    // hint at 1.5 s.
                    StartCoroutine(AutoCloseLogInPanel());
                }
                else
                {
                    print("登录失败");
                    NewLogInScript.succeedLogIn = false;
                    // The message length picks the hint sprite: more than six characters uses
                    // index 0, otherwise index 2.
                    if (logInModel.message.Length > 6)
                    {
                        hintText.fontSize = 28;
                        ShowHintGo(0, logInModel.message);
                    }
                    else
                    {
                        hintText.fontSize = 28;
                        ShowHintGo(2, logInModel.message);
                    }
                    return;
                }
            });
        }

        
    }
    /// <summary>
    /// 注册
    /// </summary>
    public void OnClickPhoneRegisterBtn()
    {
        string phoneNum = phoneInputField.text.Trim();

        // A short number is not copied, but both fields are still cleared and the register panel
        // still opens.
        if (VerifyStr(11, phoneNum, "手机号不能少于11位") != string.Empty)
        {
        }
        else
        {            
            //把当前界面上的号码传过去
            NewRegisterPanel._instance.phoneInputField.text = phoneNum;
        }
        ResetInputField(phoneInputField);
        ResetInputField(passwordInputField);

        registerPanel.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 忘记密码
    /// </summary>
    public void OnClickForgetwordBtn()
    {
        string phoneNum = phoneInputField.text.Trim();
        // Same flow as registration: a phone entry of 11 or more characters is copied into the
        // forgot-password panel, then both fields are cleared and the panel is revealed by scale.
        if (VerifyStr(11, phoneNum, "手机号不能少于11位") != string.Empty)
        {
        }
        else
        {
            //把当前界面上的号码传过去
            NewForgetPasswordPanel._instance.phoneNumInputField.text = phoneNum;
        }
        ResetInputField(phoneInputField);
        ResetInputField(passwordInputField);

        forgetPasswordPanel.transform.localScale = Vector3.one;  
    }

    /// <summary>
    /// 验证字符串是否符合某个条件
    /// </summary>
    /// <param name="num"></param>
    /// <param name="input"></param>
    /// <param name="outstring"></param>
    /// <returns></returns>
    public string VerifyStr(int num, string input, string outstring)
    {
        // Compares length only, and exactly num characters passes: with num 6, "abcdef" returns
        // the empty string and "abcde" returns outstring.
        if (input.Length < num)
        {
            return outstring;
        }
        return string.Empty;
    }

    /// <summary>
    /// 显示每个界面的提示框
    /// </summary>
    public void ShowHintGo(int imageIndex, string str)
    {
        hintImage.gameObject.transform.localScale = Vector3.one;
        // An index outside 0 to 2 keeps the previous sprite and size but still updates the text.
        if (imageIndex == 0)
        {
            // The hint box is resized to the pixel size of the sprite's texture; for example, a
            // 300 by 80 texture gives a sizeDelta of 300 by 80.
            int width = hintImages[0].texture.width;
            int height = hintImages[0].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[0];
        }
        else if (imageIndex == 1)
        {
            int width = hintImages[1].texture.width;
            int height = hintImages[1].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[1];
        }
        else if (imageIndex == 2)
        {
            int width = hintImages[2].texture.width;
            int height = hintImages[2].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[2];
        }
        hintText.text = str;
        // A newer hint restarts the 1.5 s hide.
        StopCoroutine("HideHintGo");
        // StopCoroutine with a name only stops coroutines that were started with that name, so
        // both calls use the string form.
        StartCoroutine("HideHintGo");
    }

    /// <summary>
    /// 隐藏每个界面的提示框
    /// </summary>
    IEnumerator HideHintGo()
    {
        // The wait uses scaled time, so a Time.timeScale of zero keeps the hint on screen.
        yield return new WaitForSeconds(1.5f);
        hintImage.gameObject.transform.localScale = Vector3.zero;
        hintText.text = string.Empty;
    }

    /// <summary>
    /// 登录成功之后自动关闭登录界面
    /// </summary>
    /// <returns></returns>
    IEnumerator AutoCloseLogInPanel()
    {
        yield return new WaitForSeconds(1.6f);
        // Runs the same close path as the close button, which sends the menu a LogIn update
        // because the flag is now saved.
        OnClickCloseFatherBtn();
    }

    /// <summary>
    /// 重置输入框内容
    /// </summary>
    /// <param name="inputFieldTemp"></param>
    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }

    //手机号输入框点击事件
    public void OnClickPhoneInputField(GameObject go)
    {
        // EventTriggerListener passes the clicked object, and this check limits the handler to its
        // own field.
        if (go == phoneInputField.gameObject)
        {
            print("点击手机号键盘播放动画");
        }
    }
    //手机号输入框事件取消
    public void OnCancelPhoneInputField()
    {
    }

    //密码输入框点击事件
    public void OnClickPasswordInputField(GameObject go)
    {
        if (go == passwordInputField.gameObject)
        {
            print("点击密码键盘播放动画");
        }
    }
    //密码输入框事件取消
    public void OnCancelPasswordInputField()
    {
    }

    /// <summary>
    /// Set in Awake; it stays null until a dialog instance has woken.
    /// </summary>
    public static NewLogInScript _instance = null;
}
