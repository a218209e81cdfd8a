/*
 * UI tests of the side menus on GRYO and CALMEZO. They cover the log-in state the menus show,
 * settings, about and quit, and CALMEZO's account page for changing the nick, phone and password.
 * The helpers register and log in through GRYO's menu. GoToCalmezo sends the native app's
 * camera-dismiss message, so the app goes on to the AR scan with the same user logged in. GRYO
 * panels are checked with activeInHierarchy and by whether their clones exist, while CALMEZO
 * panels are mostly checked by a scale of 0 or 1, so a change to how a panel hides means changing
 * its checks too.
 */
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Scripts.Tests;

public class MenuTests : AppTest
{
    /// <summary>Logs in on the GRYO menu's log-in screen, the one that marks the phone logged in.</summary>
    static void LogInFromMenu(string phone, string pwd)
    {
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        TypeLogIn(phone, pwd);
        // Waits so the log-in panel has closed itself before the caller's next tap.
        Driver.Wait(2);
    }

    static void LogInOnGryo(string phone)
    {
        // Uses password secret1 and nick Tom, the values that the CALMEZO checks below expect.
        Register(phone, "secret1", "Tom");
        Driver.LoadScene("GRYO");
        LogInFromMenu(phone, "secret1");
    }

    /// <summary>The same phone then opens the AR scan: the native app asks for the camera.</summary>
    static void GoToCalmezo()
    {
        // Sends the message the native app gives when its Camera view is dismissed; the
        // half-second wait gives the scene change time before the first tap.
        Driver.Send("YXUnityAPI", "NDismissAV", "{\"name\":\"Camera\"}");
        Driver.Wait(0.5f);
    }

    static bool Active(string path) { return Driver.Find(path).activeInHierarchy; }

    [Fact]
    public void GryoMenuShowsTheLogInStateAndClosesBackToTheModel()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");
        Driver.LoadScene("GRYO");
        // Item 101 is not in the grid when the scene starts, so the test waits for it before
        // tapping.
        Assert.True(Driver.WaitUntil(() => Driver.Find("Grid/101") != null, 5));
        Driver.Click("Grid/101");
        Transform models = Driver.Find("/modelRoot").transform;
        Assert.True(Driver.WaitUntil(() => models.childCount > 0, 5));
        RedPacketListener listener = models.GetChild(0).GetComponent<RedPacketListener>();

        Driver.Click("MenuBTN");
        // The first model's RedPacketListener is off while the menu is open and comes back on once
        // the mask closes the menu.
        Assert.False(listener.enabled);
        Assert.True(Active("HeadImage") && Active("LogInStateText"));
        Assert.False(Active("HeadImageLogIn") || Active("PlayerNickText"));
        Driver.Click("MaskBTN");
        Assert.Null(Driver.Find("eMenu(Clone)"));
        Assert.True(listener.enabled);

        LogInFromMenu(phone, "secret1");
        Assert.True(Active("HeadImageLogIn") && Active("PlayerNickText"));
        Assert.False(Active("HeadImage") || Active("LogInStateText"));
        Driver.Click("MaskBTN");
        // Granting a red packet to this user raises the gold count shown on reopening the menu
        // from 0 to 1.
        bool granted = false;
        CSingleton<YXNet>.Instance().GrantHB("1002", "3", url => granted = true);
        Assert.True(Driver.WaitUntil(() => granted, 5));
        Driver.Click("MenuBTN");
        Assert.Equal("Tom", Label("PlayerNickText"));
        Assert.Equal("1个", Label("GoldNum"));
        Driver.Click("SetBTN");
        Assert.True(Active("eSetting(Clone)"));
    }

    [Fact]
    public void GryoSettingsAboutAndQuit()
    {
        Driver.LoadScene("GRYO");
        Driver.Click("MenuBTN");
        Driver.Click("SetBTN");
        // Before log-in, the settings panel has no quit button.
        Assert.False(Active("QuitBtn"));
        Driver.Click("AboutBtn");
        Assert.True(Active("AboutBgRawImage"));
        Driver.Click("AboutCloseBtn");
        Assert.False(Active("AboutBgRawImage"));
        Driver.Click("SetFatherBtn");
        Assert.Null(Driver.Find("eSetting(Clone)"));
        Driver.Click("MaskBTN");

        string phone = NewPhone();
        Register(phone, "secret1", "Tom");
        LogInFromMenu(phone, "secret1");
        Driver.Click("SetBTN");
        Driver.Click("QuitBtn");
        // Quit writes exactly "Flase" to LogInSucceed and resets the uid to "Unity", in the stored
        // value and in the PublicParam message alike.
        Assert.Equal("Flase", PlayerPrefs.GetString("LogInSucceed"));
        Assert.Equal("Unity", YXConfigurationManager.Uid);
        Assert.Equal("Unity", Pushed("PublicParam")["uid"]);
        Assert.True(Active("HeadImage") && Active("LogInStateText"));
        Assert.False(Active("PlayerNickText") || Active("GoldBgImage"));
        Assert.Null(Driver.Find("eSetting(Clone)"));
    }

    [Fact]
    public void CalmezoMenuSettingsAndQuit()
    {
        LogInOnGryo(NewPhone());
        GoToCalmezo();
        Driver.Click("MenuBTN");
        // Opening the CALMEZO menu stops cloud recognition.
        Assert.False(Recognising());
        Assert.True(Get<Canvas>("MenuCanvas/MenuPanel").enabled);
        Assert.Equal("head1", Get<Image>("HeadImage").sprite.name);
        // CALMEZO shows the log-in state through scale: 0 hides a label and 1 shows it. The head
        // sprite also switches between head1 when logged in and head0 when not.
        Assert.Equal(0, Scale("LogInStateText"));
        Assert.Equal("Tom", Label("PlayerNickText"));
        Driver.Click("SiderbarBtn");
        Assert.True(Get<Animator>("MenuCanvas/MenuPanel").GetBool("Play"));

        Driver.Click("SetBTN");
        Assert.True(Active("SetCanvas") && Active("SetCanvas/SetBg/QuitBtn"));
        Driver.Click("SetCanvas/SetBg/AboutBtn");
        Assert.Equal(1, Scale("AboutBgRawImage"));
        Driver.Click("AboutCloseBtn");
        Assert.Equal(0, Scale("AboutBgRawImage"));
        Driver.Click("SetCanvas/SetBg/QuitBtn");
        Assert.Equal("Flase", PlayerPrefs.GetString("LogInSucceed"));
        Assert.Equal("Unity", Pushed("PublicParam")["uid"]);
        Assert.Equal("head0", Get<Image>("HeadImage").sprite.name);
        Assert.Equal(1, Scale("LogInStateText"));
        Assert.Equal(0, Scale("PlayerNickText"));
        // The settings canvas stays active briefly after quitting; by 0.3 seconds it is gone.
        Assert.True(Active("SetCanvas"));
        Driver.Wait(0.3f);
        Assert.False(Active("SetCanvas"));
    }

    [Fact]
    public void CalmezoAccountChangesNickPhoneAndPassword()
    {
        string phone = NewPhone(), newPhone = NewPhone();
        Register(phone, "secret1", "Tom");
        // logged in on CALMEZO's own panel: GRYO's log-in screen never opened in this run
        Driver.LoadScene("CALMEZO");
        Driver.Click("MenuBTN");
        Driver.Click("LogInStateText");
        Driver.Type("LogInBg/LogInPanel/PhoneInputField", phone);
        Driver.Type("LogInBg/LogInPanel/PasswordInputField", "secret1");
        Driver.Click("LogInBg/LogInPanel/LogInBtn");
        Driver.Click("LogInBg/LogInPanel/CloseFatherBtn");
        Driver.Click("UserBtn");
        Assert.Equal("Tom", Label("ShowNickText"));
        // The mask keeps the first three and the last four of the 11 digits: 13800000007 shows as
        // 138****0007.
        Assert.Equal(phone.Substring(0, 3) + "****" + phone.Substring(7), Label("ShowPhoneText"));

        Driver.Click("NickChangeBtn");
        // An empty nick is refused in the app with the empty-nick hint.
        Driver.Type("NickInputField", "");
        Driver.Click("ChangeNickPanel/SureBtn");
        Assert.Equal("昵称不能为空", Label("ChangeNickPanel/HintText"));
        Driver.Type("NickInputField", "Jerry");
        Driver.Click("ChangeNickPanel/SureBtn");
        Assert.Equal("Jerry", YXConfigurationManager.Nick);
        Assert.Equal("Jerry", Label("ShowNickText"));
        Driver.Click("ChangeNickPanel/ShowBackFatherBtn");

        Driver.Click("PhoneChangeBtn");
        Driver.Type("NewPhoneNumInputField", newPhone);
        // The code goes to the new phone; success updates the stored phone and both masked labels.
        Driver.Click("ChangePhonePanel/GetVerificationCodeBtn");
        Driver.Type("ChangePhonePanel/VerificationInputField", SmsCode(newPhone));
        Driver.Click("ChangePhonePanel/SureBtn");
        string masked = newPhone.Substring(0, 3) + "****" + newPhone.Substring(7);
        Assert.Equal(newPhone, YXConfigurationManager.Phone);
        Assert.Equal(masked, Label("ChangePhonePanel/ShowPhoneNumText"));
        Assert.Equal(masked, Label("ShowPhoneText"));
        Driver.Click("ChangePhonePanel/ShowBackFatherBtn");

        Driver.Click("PasswordChangeBtn");
        // The password-change code goes to the phone now stored, newPhone, not to the registered
        // one, so SmsCode reads newPhone's code.
        Driver.Click("ChangePasswordPanel/GetVerificationCodeBtn");
        Driver.Type("ChangePasswordPanel/VerificationInputField", SmsCode(newPhone));
        Driver.Type("ChangePasswordPanel/PasswordInputField", "newpass9");
        Driver.Click("ChangePasswordPanel/SureBtn");
        Assert.Equal("密码修改成功", Label("ChangePasswordPanel/HintText"));
        Driver.Click("ChangePasswordPanel/ShowBackFatherBtn");
        int result = -1;
        // Logging in through YXNet with the new phone and new password proves that both changes
        // reached the backend.
        CSingleton<YXNet>.Instance().LogIn(newPhone, "newpass9", m => result = m.result);
        Assert.True(Driver.WaitUntil(() => result == 1, 5));

        // Closing the account page hides it and leaves the menu showing the logged-in head and the
        // new nick, with the log-in text hidden.
        Driver.Click("UserInfoChange/ShowBackFatherBtn");
        Assert.False(Active("UserInfoCanvas"));
        Assert.Equal("head1", Get<Image>("HeadImage").sprite.name);
        Assert.Equal("Jerry", Label("PlayerNickText"));
        Assert.Equal(1, Scale("PlayerNickText"));
        Assert.Equal(0, Scale("LogInStateText"));
    }
}
