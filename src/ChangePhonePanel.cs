/*
 * Changes the account phone number with an SMS code. The code is sent to the newly typed number
 * with type "03" through YXNet.GetVcode. A successful request disables the button while Update
 * counts 60 seconds down on its label. Confirm checks the number and the code length, then calls
 * ResetPhoneNum. On result 1 it stores the number in YXConfigurationManager and refreshes both
 * this panel's masked text and UserInfoChange. The countdown is reset as soon as the request is
 * sent. Closing shrinks the panel to zero scale and clears both fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ChangePhonePanel : MonoBehaviour
{

    public static ChangePhonePanel _instance;
    //返回按钮
    public Button showBackFatherBtn;
    //发送验证码按钮
    public Button getVerificationCodeBtn;
    //发送验证码按钮上面的文字
    public Text getVerificationText;
    //确认修改按钮
    public Button sureBtn;
    //新的手机号码输入框
    public InputField newPhoneNumInputField;
    //验证码输入框
    public InputField verificationInputField;

    //手机号码 文字
    public Text showPhoneNumText;
    //提示
    public GameObject hintText;

    /// <summary>
    /// This stays true only between a successful code request and expiry, closing or confirming.
    /// </summary>
    bool isClickGetVerificationCodeBtn;
    bool timeOver = false;
    /// <summary>
    /// Holds the seconds since the countdown started; Update truncates it when building the label.
    /// </summary>
    float timer = 0f;

    private void Awake()
    {
        _instance = this;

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

        // Any non-empty stored number is passed on, but ShowPhoneNumText displays it only when it
        // is exactly 11 characters.
        if (YXConfigurationManager.Phone != null && YXConfigurationManager.Phone != string.Empty)
        {
            ShowPhoneNumText(YXConfigurationManager.Phone);
        }

    }
    private void Update()
    {
        if (isClickGetVerificationCodeBtn)
        {
            timer += Time.deltaTime;
            // At timer 59.4 the label reads "1 秒"; at 60.0 the value is 0, so the flag clears and
            // the button is enabled again.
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

        ResetInputField(newPhoneNumInputField);
        ResetInputField(verificationInputField);
    }

    //点击获取验证码按钮
    public void OnClickGetVerificationCodeBtn()
    {
        // The code goes to the number typed in the field, not the stored one, so the check below
        // looks at that text.
        string phoneStr = newPhoneNumInputField.text;

        //手机号码输入框 格式验证
        if (VerifyStr(11, phoneStr, "手机号码不能少于11位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "手机号码不能少于11位";
            StartCoroutine(ResetHintText());
            return;
        }
        // Type "03" is what this panel sends, while ChangePasswordPanel sends "02".
        CFramework.Singleton<YXNet>.Instance().GetVcode(phoneStr, "03", delegate (BaseModel response)
        {
            if (response.result == 1) {
                
                // The countdown starts only after the server reports success, so a failed request
                // leaves the button usable.
                isClickGetVerificationCodeBtn = true;
                timeOver = false;
                getVerificationCodeBtn.GetComponent<Button>().interactable = false;
                getVerificationText.text = "验证成功";
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());

            }
            else
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }
        });

    }

    //点击确认按钮
    public void OnClickSureBtn()
    {
        // The number is read again at confirm time, so editing it after the code request sends the
        // edited number.
        string phoneStr = newPhoneNumInputField.text;
        string verificationStr = verificationInputField.text;

        //手机号码输入框 格式验证
        if (VerifyStr(11, phoneStr, "手机号码不能少于11位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "手机号码不能少于11位";
            StartCoroutine(ResetHintText());
            return;
        }
        //验证码输入框 格式验证
        if (VerifyStr(4, verificationStr, "验证码不能少于4位") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "验证码不能少于4位";
            StartCoroutine(ResetHintText());
            return;
        }

        // The callback compares result with 1; any other value only shows the server message.
        CFramework.Singleton<YXNet>.Instance().ResetPhoneNum(phoneStr, verificationStr, delegate (BaseModel response)
        {
            if (response.result == 1)
            {
                // The new number is saved only on success, before both displays are refreshed from
                // phoneStr.
                YXConfigurationManager.Phone = phoneStr;
                ShowPhoneNumText(phoneStr);
                UserInfoChange._instance.ShowPhoneText(phoneStr);

                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());

            }
            else
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }
        });

        //重置验证码
        isClickGetVerificationCodeBtn = false;
        // This runs right after the request is sent, before the reply, so the countdown stops
        // whatever the outcome.
        timeOver = true;
        timer = 0.0f;
        getVerificationCodeBtn.GetComponent<Button>().interactable = true;
        getVerificationText.text = "获取验证码";
    }


    //列表中的 手机号码 文字框
    public void ShowPhoneNumText(string str)
    {
        // Positions 3 to 6 are replaced with stars, so "12345678901" becomes "123****8901".
        StringBuilder strTemp = new StringBuilder();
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

    //限制输入框输入
    public string VerifyStr(int num, string input, string outstring)
    {
        // The test is length only: input shorter than num returns outstring, and otherwise
        // string.Empty is returned.
        if (input.Length < num)
        {
            return outstring;
        }
        return string.Empty;
    }

    //异常提示隐藏
    System.Collections.IEnumerator ResetHintText()
    {
        // Each call waits 1.5 seconds on its own timer before clearing the text and hiding the
        // hint object.
        yield return new WaitForSeconds(1.5f);
        hintText.GetComponent<Text>().text = string.Empty;
        hintText.SetActive(false);
    }

    //重置输入框 数据 并将输入框设空
    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }

}
