/*
 * UI tests of the log-in, register and forgot-password screens, both on GRYO's menu and on
 * CALMEZO's older panels, run against the in-process backend. Each test takes an unused phone from
 * NewPhone and mostly registers it through YXNet first. It then types into input fields and taps
 * buttons through Driver. It checks hint labels, PlayerPrefs, YXConfigurationManager and the
 * messages pushed to the native app. SMS codes are read from the backend's console, so SmsCode
 * only works after the tap that requests the code. The Driver.Wait(2) pauses let a shown hint or
 * panel finish closing itself before the next step.
 */
using UnityEngine;
using Xunit;

namespace Scripts.Tests;

public class LogInTests : AppTest
{
    /// <summary>Opens the GRYO menu's log-in screen and types the phone and password into it.</summary>
    static void LogInOnGryo(string phone, string pwd)
    {
        Driver.LoadScene("GRYO");
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        TypeLogIn(phone, pwd);
    }

    [Fact]
    public void LogInFromTheGryoMenu()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");

        LogInOnGryo(phone, "secret1");

        // The hint is read straight after the tap, so the test relies on the log-in reply having
        // been handled by the time Click returns.
        Assert.Equal("登录成功", Get<UnityEngine.UI.Text>("LogInPanel/LogInHintImage/Text").text);
        Assert.Equal("True", PlayerPrefs.GetString("LogInSucceed"));
        Assert.Equal(phone, YXConfigurationManager.Phone);
        Assert.Equal("Tom", YXConfigurationManager.Nick);
        // The uid pushed in PublicParam must match the stored one, so the native app sees the same
        // user.
        Assert.Equal(YXConfigurationManager.Uid, Pushed("PublicParam")["uid"]);
        // After two seconds the panel has closed itself and the menu shows the nick and the gold
        // count, which is 0 for a new user.
        Driver.Wait(2);
        Assert.False(Driver.Find("LogInPanel").activeInHierarchy);
        Assert.Equal("Tom", Get<UnityEngine.UI.Text>("PlayerNickText").text);
        Assert.Equal("0个", Get<UnityEngine.UI.Text>("GoldNum").text);
    }

    [Fact]
    public void LogInShowsTheBackendsMessageAndChecksThePhoneFirst()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");

        LogInOnGryo(phone, "wrong12");
        Assert.Equal("密码错误", Label("LogInPanel/LogInHintImage/Text"));

        // Waits so the error hint clears before the second try.
        Driver.Wait(2);
        // "1380000" has 7 digits, fewer than 11, so the app refuses it before any request.
        // Assert.Single below proves that only the first try reached the log-in call.
        Driver.Type("LogInPanel/PhoneInputImage/PhoneInputField", "1380000");
        Driver.Type("LogInPanel/PasswordInputImage/PasswordInputField", "secret1");
        Driver.Click("LogInPanel/LogInBtn");
        Assert.Equal("手机号不能少于11位", Label("LogInPanel/LogInHintImage/Text"));
        Assert.Single(Log, l => l.Contains("用户登录接口"));
        Assert.NotEqual("True", PlayerPrefs.GetString("LogInSucceed"));
    }

    [Fact]
    public void RegisterOnTheGryoLogInScreen()
    {
        string phone = NewPhone();
        Driver.LoadScene("GRYO");
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        Driver.Click("PhoneRegisterBtn");
        Driver.Type("RegisterPanel/RegisterPhoneInputField", phone);
        // A register code is requested as type 01 (the backend's last line for this phone). The
        // button then counts down from 60 seconds and stays disabled.
        Driver.Click("GetVerificationBtnAndText");
        Assert.Contains("(type 01)", Backend.Console.ToString().Split('\n').Last(l => l.Contains(phone)));
        Assert.Equal("(60s)重新获取", Label("GetVerificationBtnAndText"));
        Assert.False(Get<UnityEngine.UI.Button>("GetVerificationBtnAndText").interactable);

        Driver.Type("RegisterPanel/RegisterVerificationInputField", SmsCode(phone));
        Driver.Type("RegisterPanel/RegisterPasswordInputField", "secret1");
        // Registering without a nick fails in the app with the empty-nick hint.
        Driver.Click("RegisterPanel/RegisterBtn");
        Assert.Equal("昵称不能为空", Label("RegisterPanel/RegisterHintImage/HintText"));
        Driver.Wait(2);
        Driver.Type("RegisterPanel/RegisterNickNameInputField", "Tom");
        Driver.Click("RegisterPanel/RegisterBtn");
        Assert.Equal("注册成功", Label("RegisterPanel/RegisterHintImage/HintText"));

        Driver.Wait(2);
        // After success the register panel is hidden by scaling it to zero rather than
        // deactivating it. The log-in fields come out filled with the new phone and password.
        Assert.Equal(Vector3.zero, Driver.Find("RegisterPanel").transform.localScale);
        Assert.Equal(phone, Get<UnityEngine.UI.InputField>("LogInPanel/PhoneInputImage/PhoneInputField").text);
        Assert.Equal("secret1", Get<UnityEngine.UI.InputField>("LogInPanel/PasswordInputImage/PasswordInputField").text);
    }

    [Fact]
    public void ForgotPasswordOnTheGryoLogInScreen()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");
        Driver.LoadScene("GRYO");
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        Driver.Click("ForgetWordBtn");
        Driver.Type("FPhoneNumInputField", phone);
        // A code is requested and the panel is closed and reopened. Saving the refilled form then
        // fails with the timeout hint, so the reopened panel needs a fresh code request of its
        // own.
        Driver.Click("FGetVericiationBtnAndText");
        Driver.Click("ForgetCloseShow/CloseFatherBtn");
        Driver.Click("ForgetWordBtn");
        Driver.Type("FPhoneNumInputField", phone);
        Driver.Type("FVerificationInputField", SmsCode(phone));
        Driver.Type("FNewPasswordInputField", "newpass1");
        Driver.Click("SaveButton");
        Assert.Equal("请求超时", Label("ForgetHintImage/HintText"));

        Driver.Wait(2);
        Driver.Click("FGetVericiationBtnAndText");
        // Forgot-password codes are type 02, unlike the type 01 codes for registering.
        Assert.Contains("(type 02)", Backend.Console.ToString().Split('\n').Last(l => l.Contains(phone)));
        Driver.Type("FVerificationInputField", SmsCode(phone));
        Driver.Click("SaveButton");
        Assert.Equal("密码更改成功", Label("ForgetHintImage/HintText"));

        Driver.Wait(2);
        Assert.Equal(Vector3.zero, Driver.Find("ForgetPasswordPanel").transform.localScale);
        // No typing happens before this log-in: the test expects the reset to leave the phone and
        // new password in the log-in fields.
        Driver.Click("LogInPanel/LogInBtn");
        Assert.Equal("登录成功", Label("LogInPanel/LogInHintImage/Text"));
        Assert.Equal(phone, YXConfigurationManager.Phone);
    }

    [Fact]
    public void RegisterAndLogInOnTheOldCalmezoScreens()
    {
        string phone = NewPhone();
        Driver.LoadScene("CALMEZO");
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        // On CALMEZO, opening log-in scales the panel to one and deactivates the main Canvas;
        // closing it at the end reverses both.
        Assert.Equal(Vector3.one, Driver.Find("LogInBg/LogInPanel").transform.localScale);
        Assert.False(Driver.Find("/Canvas").activeSelf);

        Driver.Click("LogInBg/LogInPanel/RegisterFatherBtn");
        Assert.Same(Get<RegisterPanel>("LogInBg/RegisterPanel"), RegisterPanel.GetInstance);
        Driver.Type("LogInBg/RegisterPanel/PhoneNumInputField", phone);
        // no code asked for yet: nothing is sent
        Driver.Type("LogInBg/RegisterPanel/VerificationInputField", "1234");
        Driver.Type("LogInBg/RegisterPanel/NickNameInputField", "Amy");
        Driver.Type("LogInBg/RegisterPanel/PasswordInputField", "secret1");
        Driver.Click("LogInBg/RegisterPanel/RegisterBtn");
        // Registering before any code request fails in the app with the get-code hint, and no
        // register call is logged.
        Assert.Equal("请获取验证码", Label("LogInBg/RegisterPanel/HintText"));
        Assert.False(Logged("XYLOG_用户注册接口"));
        // The code request answers with a success hint; the nick and password are then typed again
        // together with the new code.
        Driver.Click("LogInBg/RegisterPanel/GetVerificationCodeBtn");
        Assert.Equal("验证成功", Label("LogInBg/RegisterPanel/HintText"));
        Driver.Type("LogInBg/RegisterPanel/VerificationInputField", SmsCode(phone));
        Driver.Type("LogInBg/RegisterPanel/NickNameInputField", "Amy");
        Driver.Type("LogInBg/RegisterPanel/PasswordInputField", "secret1");
        Driver.Click("LogInBg/RegisterPanel/RegisterBtn");
        Assert.Equal("注册成功", Label("LogInBg/RegisterPanel/HintText"));
        Driver.Click("LogInBg/RegisterPanel/CloseFatherBtn");

        Driver.Type("LogInBg/LogInPanel/PhoneInputField", phone);
        Driver.Type("LogInBg/LogInPanel/PasswordInputField", "secret1");
        Driver.Click("LogInBg/LogInPanel/LogInBtn");
        Assert.Equal("登陆成功", Label("LogInBg/LogInPanel/HintText"));
        Assert.Equal(YXConfigurationManager.Uid, Pushed("PublicParam")["uid"]);

        Driver.Click("LogInBg/LogInPanel/CloseFatherBtn");
        Assert.Equal(Vector3.zero, Driver.Find("LogInBg/LogInPanel").transform.localScale);
        Assert.True(Driver.Find("/Canvas").activeSelf);
        // Tapping the state text reopens the log-in panel even though the user is already logged
        // in on this screen.
        Driver.Click("LogInStateText");
        Assert.Equal(Vector3.one, Driver.Find("LogInBg/LogInPanel").transform.localScale);
    }
}
