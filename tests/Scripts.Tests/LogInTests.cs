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
        Driver.Type("LogInPanel/PhoneInputImage/PhoneInputField", phone);
        Driver.Type("LogInPanel/PasswordInputImage/PasswordInputField", pwd);
        Driver.Click("LogInPanel/LogInBtn");
    }

    [Fact]
    public void LogInFromTheGryoMenu()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");

        LogInOnGryo(phone, "secret1");

        Assert.Equal("登录成功", Get<UnityEngine.UI.Text>("LogInPanel/LogInHintImage/Text").text);
        Assert.Equal("True", PlayerPrefs.GetString("LogInSucceed"));
        Assert.Equal(phone, YXConfigurationManager.Phone);
        Assert.Equal("Tom", YXConfigurationManager.Nick);
        Assert.Equal(YXConfigurationManager.Uid, Pushed("PublicParam")["uid"]);
        Driver.Wait(2);
        Assert.False(Driver.Find("LogInPanel").activeInHierarchy);
        Assert.Equal("Tom", Get<UnityEngine.UI.Text>("PlayerNickText").text);
        Assert.Equal("0个", Get<UnityEngine.UI.Text>("GoldNum").text);
    }
}
