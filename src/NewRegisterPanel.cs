/*
 * Runs the registration panel. Awake finds its widgets by name, Start wires four buttons, and the
 * register button validates phone, code, password and nickname before calling YXNet.Register. A
 * successful code request starts a 60-second countdown drawn by Update, and timeOver becomes true
 * only when that countdown ends. On a successful registration the static succeedRegister flag is
 * set and, after the hint, AutoBackLogInPanel copies the phone and password into NewLogInScript
 * and closes this panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using LitJson;

public class NewRegisterPanel : MonoBehaviour
{
    public static NewRegisterPanel _instance = null;
    /// <summary>
    /// Nothing in this class sets it back, so it stays true after the first successful
    /// registration.
    /// </summary>
    public static bool succeedRegister = false;
    public Sprite[] hintImages;

    public Button closeFatherBtn;
    public InputField phoneInputField;
    public InputField verificationInputField;
    public InputField passwordInputField;
    public InputField nickNameInputField;
    public Button getVerificationBtnAndText;
    public Button registerBtn;
    public Button userAgreementBtnAndText;
    public Image hintImage;
    public Text hintText;

    bool isClickGetVerificationCodeBtn = false;
    bool timeOver = false;
    float timer = 0.0f;

    void Awake()
    {
        _instance = this;

        closeFatherBtn = GameObject.Find("RegisterCloseShow/CloseFatherBtn").GetComponent<Button>();
        phoneInputField = GameObject.Find("RegisterPhoneInputField").GetComponent<InputField>();
        verificationInputField = GameObject.Find("RegisterVerificationInputField").GetComponent<InputField>();
        passwordInputField = GameObject.Find("RegisterPasswordInputField").GetComponent<InputField>();
        nickNameInputField = GameObject.Find("RegisterNickNameInputField").GetComponent<InputField>();
        getVerificationBtnAndText = GameObject.Find("GetVerificationBtnAndText").GetComponent<Button>();
        registerBtn = GameObject.Find("RegisterBtn").GetComponent<Button>();
        userAgreementBtnAndText = GameObject.Find("UserAgreementBtnAndText").GetComponent<Button>();
        // Find needs these objects active; the hint is hidden by scale so that it stays active.
        hintImage = GameObject.Find("RegisterHintImage").GetComponent<Image>();
        hintText = GameObject.Find("RegisterHintImage/HintText").GetComponent<Text>();
        hintImage.gameObject.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Listeners are added in Start, after Awake has filled every field found above.
    /// </summary>
    void Start()
    {
        closeFatherBtn.onClick.AddListener(() =>
        {
            print("关闭页面");
            OnClickCloseFatherBtn();
        });

        getVerificationBtnAndText.onClick.AddListener(() =>
        {
            print("点击获取验证码");
            OnClickGetVerificationCodeBtn();
        });

        registerBtn.onClick.AddListener(() =>
        {
            print("点击注册");
            OnClickRegisterBtn();
        });

        userAgreementBtnAndText.onClick.AddListener(() =>
        {
            print("点击用户协议");
            OnClickUerAgreementBtnAndText();
        });
    }

    void Update()
    {
        if (isClickGetVerificationCodeBtn)
        {
            timer += Time.deltaTime;
            // Remaining seconds are 60 minus whole seconds elapsed: at timer 59.2 the cast gives
            // 59 and the text shows 1 s, and once timer reaches 60 the button is re-enabled.
            int countDown = 60 - (int)timer;
            if (countDown <= 0)
            {
                isClickGetVerificationCodeBtn = false;
                // Only this expiry sets timeOver; OnClickRegisterBtn then refuses with the timeout
                // hint until a code request returns.
                timeOver = true;
                timer = 0;
                getVerificationBtnAndText.GetComponent<Button>().interactable = true;
                getVerificationBtnAndText.GetComponent<Text>().text = "获取验证码";
            }
            else
            {
                getVerificationBtnAndText.GetComponent<Text>().text = "(" + countDown + "s)重新获取";
            }
        }
    }

    /// <summary>
    /// 点击了关闭按钮
    /// </summary>
    public void OnClickCloseFatherBtn()
    {
        gameObject.transform.localScale = Vector3.zero;

        isClickGetVerificationCodeBtn = false;
        // Unlike expiry, closing clears timeOver, so a reopened form is not blocked.
        timeOver = false;
        timer = 0;
        getVerificationBtnAndText.GetComponent<Button>().interactable = true;
        getVerificationBtnAndText.GetComponent<Text>().text = "获取验证码";
        ResetInputField(phoneInputField);
        ResetInputField(verificationInputField);
        ResetInputField(passwordInputField);
        ResetInputField(nickNameInputField);
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    public void OnClickGetVerificationCodeBtn()
    {
        string phoneNumString = phoneInputField.text.Trim();
        if (VerifyStr(11, phoneNumString, "手机号不能少于11位") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(0, "手机号少于11位");
            return;
        }
        // This panel passes 01 where the forget-password panel passes 02.
        Singleton<YXNet>.Instance().GetVcode(phoneNumString, "01", (BaseModel getVerificationModel) =>
        {
            if (getVerificationModel.result == 1)
            {
                // Success starts the countdown and disables the button; the message set on the
                // button is replaced by Update's countdown text on the next frame.
                isClickGetVerificationCodeBtn = true;
                timeOver = false;
                getVerificationBtnAndText.GetComponent<Button>().interactable = false;
                getVerificationBtnAndText.GetComponent<Text>().text = getVerificationModel.message;
                // The sprite follows message length, not the result: a message of 7 or more
                // characters uses sprite 0 and one of 6 or fewer uses sprite 2, and the failure
                // branch applies the same rule.
                if (getVerificationModel.message.Length > 6)
                {
                    hintText.fontSize = 28;
                    ShowHintGo(0, getVerificationModel.message);
                }
                else
                {
                    hintText.fontSize = 28;
                    ShowHintGo(2, getVerificationModel.message);
                }
            }
            else
            {
                timeOver = false;
                if (getVerificationModel.message.Length > 6)
                {
                    hintText.fontSize = 28;
                    ShowHintGo(0, getVerificationModel.message);
                }
                else
                {
                    hintText.fontSize = 28;
                    ShowHintGo(2, getVerificationModel.message);
                }
            }
        });
    }

    /// <summary>
    /// 点击了注册
    /// </summary>
    public void OnClickRegisterBtn()
    {
        string phoneString = phoneInputField.text.Trim();
        string verificationString = verificationInputField.text.Trim();
        string nickNamesString = nickNameInputField.text.Trim();
        string passWordString = passwordInputField.text.Trim();

        // Checks run phone (11), code (4), password (6), nickname (1, so only an empty trimmed
        // name fails), then timeOver; the first failure shows its hint and returns.
        if (VerifyStr(11, phoneString, "手机号不能少于11位") != string.Empty)
        {
            hintText.fontSize = 26;
            ShowHintGo(0, "手机号不能少于11位");
            return;
        }
        if (VerifyStr(4, verificationString, "验证码不能少于4位") != string.Empty)
        {
            hintText.fontSize = 26;
            ShowHintGo(0, "验证码不能少于4位");
            return;
        }
        if (VerifyStr(6, passWordString, "密码不能少于6位") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(0, "密码不能少于6位");
            return;
        }
        if (VerifyStr(1, nickNamesString, "昵称不能为空") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(2, "昵称不能为空");
            return;
        }
        if (timeOver)
        {
            hintText.fontSize = 28;
            ShowHintGo(2, "请求超时");
            return;
        }

        // Result 1 marks success; on failure the server message is shown, with the sprite chosen
        // by the same length rule as the code request.
        Singleton<YXNet>.Instance().Register(phoneString, verificationString, passWordString, nickNamesString, (YXUserInfoModel registerModel) =>
        {
            if (registerModel.result == 1)
            {
                print("注册成功");
                succeedRegister = true;
                hintText.fontSize = 28;
                ShowHintGo(2, "注册成功");
                StartCoroutine(AutoBackLogInPanel(phoneString, passWordString));
            }
            else
            {
                print("注册失败");
                if (registerModel.message.Length > 6)
                {
                    hintText.fontSize = 28;
                    ShowHintGo(0, registerModel.message);
                }
                else
                {
                    hintText.fontSize = 28;
                    ShowHintGo(2, registerModel.message);
                }
            }
        });

        // These lines run right after Register is called, whether or not its callback has run, so
        // the countdown stops and the code button is re-enabled for any outcome.
        isClickGetVerificationCodeBtn = false;
        timer = 0;
        getVerificationBtnAndText.GetComponent<Button>().interactable = true;
        getVerificationBtnAndText.GetComponent<Text>().text = "获取验证码";
    }

    /// <summary>
    /// 点击用户协议
    /// </summary> 
    public void OnClickUerAgreementBtnAndText()
    {
        print("点击了用户协议");
        CDebug.LOG("点击了用户协议");

        // Sends a url entry to native code under the UserProtocol message name.
        Dictionary<string, string> jsonData = new Dictionary<string, string>();
        jsonData.Add("url", "http://p.file.example/yhzcxy.html");

        Singleton<NativeManager>.Instance().SendMessageToNative("UserProtocol", jsonData);
    }

    /// <summary>
    /// 验证输出
    /// </summary>
    /// <param name="num"></param>
    /// <param name="input"></param>
    /// <param name="outstring"></param>
    /// <returns></returns>
    public string VerifyStr(int num, string input, string outstring)
    {
        // Returns outstring when input is shorter than num and an empty string otherwise; a length
        // equal to num passes, and callers only compare the result with string.Empty.
        if (input.Length < num)
        {
            return outstring;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="imageIndex"></param>
    /// <param name="str"></param>
    public void ShowHintGo(int imageIndex, string str)
    {
        hintImage.gameObject.transform.localScale = Vector3.one;
        // Indexes 0, 1 and 2 resize the hint to the sprite's texture size in pixels and swap the
        // sprite; other values keep the previous sprite.
        if (imageIndex == 0)
        {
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
        // The coroutine is stopped and restarted by its name, so each new hint gets a full 1.5
        // seconds before HideHintGo hides it.
        StopCoroutine("HideHintGo");
        StartCoroutine("HideHintGo");
    }

    IEnumerator HideHintGo()
    {
        yield return new WaitForSeconds(1.5f);
        hintImage.gameObject.transform.localScale = Vector3.zero;
        hintText.text = string.Empty;
    }

    IEnumerator AutoBackLogInPanel(string phone, string password)
    {
        // The 1.6-second wait ends 0.1 seconds after the hint hides; the login fields are then
        // filled, and closing clears only this panel's four inputs.
        yield return new WaitForSeconds(1.6f);
        NewLogInScript._instance.phoneInputField.text = phone;
        NewLogInScript._instance.passwordInputField.text = password;
        OnClickCloseFatherBtn();
    }

    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }
}
