/*
 * Resets the account password with an SMS code. Requesting a code sends the stored phone number
 * and type "02" to YXNet.GetVcode. On success the button is disabled and Update counts 60 seconds
 * down on its label before enabling it again. Confirm requires a code of at least 4 characters and
 * a password of at least 6, then calls ResetPWD. It resets the countdown at once, without waiting
 * for the reply. Closing shrinks the panel to zero scale, resets the countdown and clears both
 * fields. Hints hide themselves after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Text;

public class ChangePasswordPanel : MonoBehaviour
{

    public static ChangePasswordPanel _instance;

    //返回按钮
    public Button showBackFatherBtn;
    //发送验证码按钮
    public Button getVerificationCodeBtn;
    //发送验证码按钮上面的文字
    public Text getVerificationText;
    //确认修改按钮
    public Button sureBtn;

    public InputField verificationInputField;
    public InputField passwordInputField;

    //显示手机号码的文字
    public Text showPhoneNumText;
    //错误提示
    public GameObject hintText;

    /// <summary>
    /// This is true while the countdown runs. Only a successful code request sets it; expiry,
    /// closing and confirming clear it.
    /// </summary>
    private bool isClickGetVerificationCodeBtn;
    bool timeOver = false;
    /// <summary>
    /// Holds the seconds elapsed since the countdown started, and goes back to 0 whenever the
    /// countdown is reset.
    /// </summary>
    float timer = 0f;

    private void Awake()
    {
        showBackFatherBtn.onClick.AddListener(delegate ()
        {
            OnClickShowBackFatherBtn();
        });

        getVerificationCodeBtn.onClick.AddListener(delegate ()
        {
            OnClickGetVerificationCodeBtn();
        });

        sureBtn.onClick.AddListener(delegate ()
        {
            OnClickSureBtn();
        });
    }

    private void Start()
    {
        // Only an 11-character phone number is shown, masked by ShowPhoneNumText; otherwise the
        // text keeps its scene value.
        if (YXConfigurationManager.Phone != null && YXConfigurationManager.Phone.Length == 11)
        {
            ShowPhoneNumText(YXConfigurationManager.Phone);
        }
    }
    private void Update()
    {
        if (isClickGetVerificationCodeBtn)
        {
            timer += Time.deltaTime;
            // The elapsed time is truncated before subtracting: at timer 12.7 the label reads "48
            // 秒", and once timer reaches 60 the result is 0 and the button resets.
            int timeNum = 60 - (int)timer;

            if (timeNum <= 0)
            {
                isClickGetVerificationCodeBtn = false;
                timeOver = true;
                timer = 0.0f;
                getVerificationCodeBtn.GetComponent<Button>().interactable = true;
                getVerificationText.text = "获取验证码";
            }
            else
            {
                getVerificationText.text = timeNum + " 秒";
            }
        }
    }
    //点击界面上的 “xxx返回按钮” ，关闭该界面
    public void OnClickShowBackFatherBtn()
    {
        this.gameObject.transform.localScale = Vector3.zero;
        isClickGetVerificationCodeBtn = false;
        timeOver = true;
        timer = 0.0f;
        getVerificationCodeBtn.GetComponent<Button>().interactable = true;
        getVerificationText.text = "获取验证码";

        ResetInputField(passwordInputField);
        ResetInputField(verificationInputField);
    }

    //点击获取验证码按钮
    public void OnClickGetVerificationCodeBtn()
    {
        // The code is sent to the stored account phone, not to any typed number; none is empty.
        string phoneStr = YXConfigurationManager.Phone ?? string.Empty;
        print("可能是新更换的手机号码： " + phoneStr);
        //手机号码输入框 格式验证
        if (VerifyStr(11, phoneStr, "手机号码不能少于11位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "手机号码不能少于11位";
            StartCoroutine(ResetHintText());
            return;
        }
        // This panel requests type "02", while ChangePhonePanel requests type "03" for the new
        // number.
        CFramework.Singleton<YXNet>.Instance().GetVcode(phoneStr, "02", delegate (BaseModel response)
        {
            if (response.result == 1) {
                // The countdown starts only in this success branch, so a failed request leaves the
                // button clickable.
                isClickGetVerificationCodeBtn = true;
                timeOver = false;
                getVerificationCodeBtn.GetComponent<Button>().interactable = false;
                // This label lasts one frame at most: the next Update sees timer 0 and writes "60
                // 秒".
                getVerificationText.text = "验证成功";
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }else{
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }
        });

    }

    //点击确认按钮
    public void OnClickSureBtn()
    {
        string phoneStr = YXConfigurationManager.Phone;
        string verificationStr = verificationInputField.text;
        string passwordStr = passwordInputField.text;

        //验证码输入框 格式验证
        if (VerifyStr(4, verificationStr, "验证码不能少于4位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "验证码不能少于4位";
            StartCoroutine(ResetHintText());
            return;
        }
        //密码输入框 格式验证
        if (VerifyStr(6, passwordStr, "密码不能少于6位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "密码不能少于6位";
            StartCoroutine(ResetHintText());
            return;
        }

        // The request uses the stored phone, not any typed number, together with the entered code
        // and the new password.
        CFramework.Singleton<YXNet>.Instance().ResetPWD(phoneStr, verificationStr, passwordStr, delegate (BaseModel response)
        {
            if (response.result == 1)
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());

            }else{
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }

        });

        //重置验证码
        isClickGetVerificationCodeBtn = false;
        // This reset runs right after the request is sent, before the callback, so the button is
        // enabled again whatever the server replies.
        timeOver = true;
        timer = 0.0f;
        getVerificationCodeBtn.GetComponent<Button>().interactable = true;
        getVerificationText.text = "获取验证码";
    }

    //限制输入框输入
    public string VerifyStr(int num, string input, string outstring)
    {
        // Input shorter than num returns outstring, and anything else returns string.Empty: with
        // num 6, "12345" fails and "123456" passes.
        if (input.Length < num)
        {
            return outstring;
        }
        return string.Empty;
    }

    //异常提示隐藏
    System.Collections.IEnumerator ResetHintText()
    {
        yield return new WaitForSeconds(1.5f);
        hintText.GetComponent<Text>().text = string.Empty;
        hintText.SetActive(false);
    }

    //重置输入框 数据 并将输入框设空
    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }

    //列表中的 手机号码 文字框
    public void ShowPhoneNumText(string str)
    {

        // Positions 3 to 6 become stars, so "12345678901" shows as "123****8901".
        StringBuilder strTemp = new StringBuilder();
        // Any other length only logs and leaves the displayed text unchanged.
        if (str.Length == 11)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (i > 2 && i < 7)
                {
                    strTemp.Append("*");
                }
                else
                {
                    strTemp.Append(str[i]);
                }
            }
            showPhoneNumText.text = strTemp.ToString();
        }
        else
        {
            print("手机号码长度不够11位");
        }
    }

}
