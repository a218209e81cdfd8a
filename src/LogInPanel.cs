/*
 * Runs the login form. Awake wires four buttons to handlers, and the login handler checks the
 * phone and password lengths before calling YXNet.LogIn. Other panels are shown through their
 * scale, and the close handler restores the main UI canvas and empties both input fields. Every
 * hint goes through hintText, which ResetHintText empties and deactivates after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CFramework;

public class LogInPanel : MonoBehaviour
{
    public static LogInPanel _instance;
    public static LogInPanel GetInstance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new LogInPanel();
            }
            return _instance;
        }
        set
        { }
    }

    public GameObject closeFatherBtn;
    public GameObject mainUICanvas;
    public GameObject registerPanel;
    public GameObject forgetPasswordPanel;
    public GameObject phoneInputFieldText;
    public GameObject passwordInputFieldText;
    public GameObject logInBtn;
    public GameObject forgetPasswordBtnFatherBtn;
    public GameObject registerFatherBtn;
    public GameObject hintText;

    private void Awake()
    {
        // Sets the shared instance to this scene component, so GetInstance returns it from then
        // on.
        _instance = this;
        closeFatherBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickCloseFatherBtn();
        });
        logInBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickLogInBtn();
        });
        forgetPasswordBtnFatherBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickForgetPasswordBtn();
        });
        registerFatherBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickRegisterFatherBtn();
        });
    }

    public void OnClickCloseFatherBtn()
    {
        // Hides by scale, as the other panels do, and shows the main UI canvas that LogInBg hid.
        transform.localScale = Vector3.zero;
        mainUICanvas.SetActive(true);
        // The stored objects are the inputs' text children, so each InputField is reached through
        // its parent.
        ResetInputField(phoneInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
        ResetInputField(passwordInputFieldText.transform.parent.gameObject.GetComponent<InputField>());
    }

    public void OnClickLogInBtn()
    {
        // Nothing happens unless both stored objects carry a Text component.
        if (phoneInputFieldText.GetComponent<Text>() != null && passwordInputFieldText.GetComponent<Text>() != null)
        {
            string phoneNum = phoneInputFieldText.GetComponent<Text>().text.Trim();
            // The phone number comes from the displayed Text, but the password comes from the
            // parent InputField's own text value.
            string password = passwordInputFieldText.transform.parent.GetComponent<InputField>().text.Trim();
            print(phoneNum);
            // Phone is checked before password and only the first failure is shown; for example a
            // 10-character phone shows the phone message and the password is not checked.
            // VerifyStr is called a second time to get the message text.
            if (VerifyStr(11, phoneNum, "手机号不能少于11位") != string.Empty)
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = VerifyStr(11, phoneNum, "手机号不能少于11位");
                StartCoroutine(ResetHintText());
            }
            else if (VerifyStr(6, password, "密码不能少于6位") != string.Empty)
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = VerifyStr(6, password, "密码不能少于6位");
                StartCoroutine(ResetHintText());
            }
            else
            {
                // Reached only when the trimmed phone has at least 11 characters and the password
                // at least 6; result 1 is success, and either outcome only shows a hint and leaves
                // the panel open.
                Singleton<YXNet>.Instance().LogIn(phoneNum, password, (YXUserInfoModel logInModel) =>
                {
                    if (logInModel.result == 1)
                    {
                        print("登陆成功");
                        hintText.SetActive(true);
                        hintText.GetComponent<Text>().text = "登陆成功";
                        StartCoroutine(ResetHintText());
                    }
                    else
                    {
                        print("登陆失败");
                        hintText.SetActive(true);
                        hintText.GetComponent<Text>().text = "用户名或密码错误";
                        StartCoroutine(ResetHintText());
                    }
                });
            }
        }
    }

    public void OnClickForgetPasswordBtn()
    {
        forgetPasswordPanel.transform.localScale = Vector3.one;
    }

    public void OnClickRegisterFatherBtn()
    {
        registerPanel.transform.localScale = Vector3.one;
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
        // Returns outstring when input is shorter than num and an empty string otherwise, so
        // callers treat a non-empty return as a failed check; a length exactly equal to num
        // passes.
        if (input.Length < num)
        {
            return outstring;
        }
        else
        {
            return string.Empty;
        }
    }

    IEnumerator ResetHintText()
    {
        // The hint is cleared 1.5 seconds after this coroutine starts, measured in scaled game
        // time.
        yield return new WaitForSeconds(1.5f);
        hintText.GetComponent<Text>().text = string.Empty;
        hintText.SetActive(false);
    }

    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }
}
