/*
 * Runs the password-reset panel. Awake finds its widgets by name and wires three buttons; the code
 * button asks YXNet for a code, and the save button validates the inputs before calling ResetPWD.
 * A successful code request starts a 60-second countdown that Update draws on the code button.
 * timeOver becomes true when that countdown ends or the panel closes, and it blocks saving until
 * another code request returns. After a successful reset, AutoBackLogInPanel copies the phone and
 * new password into NewLogInScript's fields and closes this panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using LitJson;

public class NewForgetPasswordPanel : MonoBehaviour
{
    public static NewForgetPasswordPanel _instance;
    /// <summary>
    /// Indexed by ShowHintGo's imageIndex; this panel passes only 0 and 2, so the array needs at
    /// least three entries.
    /// </summary>
    public Sprite[] hintImages;

    public Image hintImage;
    public Text hintText;
    public InputField phoneNumInputField;
    public InputField verificationInputField;
    public InputField newPasswordInputField;
    public Button getVericationCodeBtn;
    public Button saveButton;
    public Button closeFatherBtn;

    /// <summary>
    /// True while the resend countdown runs; Update advances timer only in this state.
    /// </summary>
    bool isClickGetVerificationCodeBtn = false;
    bool timeOver = false;
    float timer = 0.0f;

    void Awake()
    {
        _instance = this;

        // GameObject.Find returns only active objects, so these names must be active when Awake
        // runs; the hint is then hidden by scale, which keeps it active.
        hintImage = GameObject.Find("ForgetHintImage").GetComponent<Image>();
        hintText = GameObject.Find("ForgetHintImage/HintText").GetComponent<Text>();
        hintImage.gameObject.transform.localScale = Vector3.zero;
        phoneNumInputField = GameObject.Find("FPhoneNumInputField").GetComponent<InputField>();
        verificationInputField = GameObject.Find("FVerificationInputField").GetComponent<InputField>();
        newPasswordInputField = GameObject.Find("FNewPasswordInputField").GetComponent<InputField>();
        getVericationCodeBtn = GameObject.Find("FGetVericiationBtnAndText").GetComponent<Button>();
        saveButton = GameObject.Find("SaveButton").GetComponent<Button>();
        closeFatherBtn = GameObject.Find("ForgetCloseShow/CloseFatherBtn").GetComponent<Button>();

        getVericationCodeBtn.onClick.AddListener(() =>
        {
            OnClickGetVerification();
        });

        saveButton.onClick.AddListener(() =>
        {
            OnClickSaveBtn();
        });

        closeFatherBtn.onClick.AddListener(() =>
        {
            OnClickCloseFatherBtn();
        });
    }

    void Update()
    {
        if (isClickGetVerificationCodeBtn)
        {
            timer += Time.deltaTime;
            // Seconds left are 60 minus the whole seconds elapsed: at timer 12.7 the cast gives 12
            // and the button reads 48 seconds, and at 60.0 or more the count is zero and the
            // button is re-enabled.
            int countDown = 60 - (int)timer;
            if (countDown <= 0)
            {
                isClickGetVerificationCodeBtn = false;
                getVericationCodeBtn.GetComponent<Button>().interactable = true;
                // Reaching zero makes any later save fail with the timeout hint until a new code
                // is requested.
                timeOver = true;
                timer = 0;
                getVericationCodeBtn.GetComponent<Text>().text = "获取验证码";
            }
            else
            {
                getVericationCodeBtn.GetComponent<Text>().text = "(" + countDown + "秒)重新获取";
            }
        }
    }

    /// <summary>
    /// 点击了关闭
    /// </summary>
    public void OnClickCloseFatherBtn()
    {
        this.transform.localScale = Vector3.zero;

        isClickGetVerificationCodeBtn = false;
        getVericationCodeBtn.GetComponent<Button>().interactable = true;
        // Closing also sets timeOver, so saving after reopening needs a code request first.
        timeOver = true;
        timer = 0;
        getVericationCodeBtn.GetComponent<Text>().text = "获取验证码";
        ResetInputField(phoneNumInputField);
        ResetInputField(verificationInputField);
        ResetInputField(newPasswordInputField);
    }

    /// <summary>
    /// 点击了保存按钮
    /// </summary>
    public void OnClickSaveBtn()
    {
        string phoneString = phoneNumInputField.text.Trim();
        string verificationString = verificationInputField.text.Trim();
        string newPasswordString = newPasswordInputField.text.Trim();

        // Checks run in the order phone (11), code (4), new password (6), then timeOver, and the
        // first failure shows its hint and returns; the shown text is passed directly rather than
        // taken from VerifyStr's return.
        if (VerifyStr(11, phoneString, "手机号不能少于11位") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(0, "手机号少于11位");
            return;
        }
        if (VerifyStr(4, verificationString, "验证码不能少于4位") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(0, "验证码少于4位");
            return;
        }
        if (VerifyStr(6, newPasswordString, "新密码少于6位") != string.Empty)
        {
            hintText.fontSize = 28;
            ShowHintGo(0, "新密码不能少于6位");
            return;
        }
        if (timeOver)
        {
            hintText.fontSize = 28;
            ShowHintGo(2, "请求超时");
            return;
        }

        // The countdown is cleared and the code button re-enabled before the request is sent,
        // whatever its outcome.
        getVericationCodeBtn.GetComponent<Text>().text = "获取验证码";
        isClickGetVerificationCodeBtn = false;
        getVericationCodeBtn.GetComponent<Button>().interactable = true;
        timer = 0;

        Singleton<YXNet>.Instance().ResetPWD(phoneString, verificationString, newPasswordString, (BaseModel resetPasswordModel) =>
        {
            if (resetPasswordModel.result == 1)
            {
                print("密码更改成功");
                hintText.fontSize = 28;
                ShowHintGo(2, "密码更改成功");
                // On success the fields are handed back to the login panel after the hint; on
                // failure the server message is shown and the form keeps its values.
                StartCoroutine(AutoBackLogInPanel(phoneString, newPasswordString));
            }
            else
            {
                hintText.fontSize = 28;
                ShowHintGo(0, resetPasswordModel.message);
            }
        });
    }

    /// <summary>
    /// 点击获取验证码按钮
    /// </summary>
    public void OnClickGetVerification()
    {
        string phoneNumString = phoneNumInputField.text.Trim();

        if (VerifyStr(11, phoneNumString, "手机号不能少于11位") != string.Empty)
        {
            hintText.fontSize = 26;
            ShowHintGo(0, "手机号不能少于11位");
            return;
        }
        // This panel passes 02 where the register panel passes 01.
        Singleton<YXNet>.Instance().GetVcode(phoneNumString, "02", (BaseModel getVerificationModel) =>
        {
            if (getVerificationModel.result == 1)
            {
                // Only a successful reply starts the countdown and disables the button; its
                // message is shown in the hint and on the button, where Update's countdown text
                // replaces it on the next frame.
                isClickGetVerificationCodeBtn = true;
                getVericationCodeBtn.GetComponent<Button>().interactable = false;
                timeOver = false;
                getVericationCodeBtn.GetComponent<Text>().text = getVerificationModel.message;

                hintText.fontSize = 28;
                ShowHintGo(2, getVerificationModel.message);
            }
            else
            {
                // A failed reply also clears timeOver, so saving is no longer blocked by an
                // earlier timeout.
                timeOver = false;
                hintText.fontSize = 26;
                ShowHintGo(0, getVerificationModel.message);
            }
        });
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
        // Indexes 0 to 2 size the hint image to the sprite's texture in pixels and swap the
        // sprite; any other index keeps the previous sprite and size.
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
        // Stopping by name before restarting gives a new hint the full 1.5 seconds; this works
        // because the coroutine is started by its name string.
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
        // Waits 1.6 seconds, just past the hint's 1.5-second hide, then fills the login fields;
        // closing afterwards clears only this panel's inputs.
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
