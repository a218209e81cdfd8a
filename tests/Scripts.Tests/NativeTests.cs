/*
 * Drives the CALMEZO and 0_Launch scenes through messages sent to the YXUnityAPI object, as the
 * native side would, and checks how the app replies. It covers the secret-code field and panel,
 * starting, resuming and dismissing Unity views, and the scene's buttons. Replies to native are
 * checked through log lines that begin with "native: ", and saved state is checked through
 * PlayerPrefs. Each test loads its own scene, and the order of Send, Step and Click calls within a
 * test decides what state the next assertion sees.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

namespace Scripts.Tests;

public class NativeTests : AppTest
{
    /// <summary>
    /// Loads CALMEZO and taps the hint panel away so later clicks reach the buttons under it; it
    /// leaves the guide page untouched.
    /// </summary>
    static void Calmezo()
    {
        Driver.LoadScene("CALMEZO");
        Driver.Click("HintPanel");
    }

    [Fact]
    public void SecretCodeFieldSlidesAndTheNativeKeyboardFillsIt()
    {
        Calmezo();
        // The animator is fetched once so the same component is read after each tap; after every
        // tap on SecretKeyFather its PlayForward and PlayBack flags must be opposite.
        Animator ani = Get<Animator>("SecretKeyInputFieldMask/SecretKeyInputField");
        Driver.Click("SecretKeyFather");
        Assert.True(ani.GetBool("PlayForward") && !ani.GetBool("PlayBack"));

        // Tapping the field asks the native side for its keyboard, and the typed text comes back
        // as a CloseSecret message whose JSON carries a type and the secret.
        Driver.Click("SecretKeyInputFieldMask/SecretKeyInputField");
        Assert.True(Logged("native: GetAndroidKeyboard"));
        // With type "True" the test expects both results: the field's text is filled and
        // secretTrue is set on YXUnityAPI.
        Driver.Send("YXUnityAPI", "CloseSecret", "{\"type\":\"True\",\"secret\":\"YX2017AB\"}");
        Assert.Equal("YX2017AB", Get<Text>("SecretKeyInputField/Text").text);
        Assert.True(Get<YXUnityAPI>("YXUnityAPI").secretTrue);

        // A second tap on the same parent slides the field back, which reverses both flags.
        Driver.Click("SecretKeyFather");
        Assert.True(!ani.GetBool("PlayForward") && ani.GetBool("PlayBack"));
    }

    [Fact]
    public void SecretCodePanelChecksTheCodeAndTheNextScanSendsIt()
    {
        Calmezo();
        // SecretKeyBtnFather opens PasswordCanvas, and its hint Text is fetched once so each save
        // below is read from the same component.
        Driver.Click("SecretKeyBtnFather");
        Text hint = Get<Text>("PasswordCanvas/HintImage/HintText");
        void Save(string code)
        {
            Driver.Type("PasswordCanvas/SecretKeyInputField", code);
            Driver.Click("PasswordCanvas/SaveBtn");
        }

        // A six-character code fails the length check before any request is made, so no
        // invite_code line is logged.
        Save("YX2017");
        Assert.Equal("密令不足8位", hint.text);
        Assert.False(Logged("invite_code    :"));
        // An eight-character code that the backend rejects stores the same error word under
        // SecretKey.
        Save("YX2017ZZ");
        Assert.Equal("密令错误", hint.text);
        Assert.Equal("错误", PlayerPrefs.GetString("SecretKey"));
        // An accepted code stores True, the video URL and the size as width_height (here 720_720)
        // in PlayerPrefs.
        Save("YX2017CD");
        Assert.Equal("密令正确", hint.text);
        Assert.Equal("True", PlayerPrefs.GetString("VerificationSecretKey"));
        Assert.EndsWith("/files/clip.mp4", PlayerPrefs.GetString("SecretKeyVideoUrl"));
        Assert.Equal("720_720", PlayerPrefs.GetString("SecretKeyVideoWH"));
        // After a correct code, 1.6 s is enough for the panel to close by itself.
        Driver.Wait(1.6f);
        Assert.False(Driver.Find("PasswordCanvas").activeSelf);
        // the code is kept after the panel closes
        Assert.Equal("YX2017CD", PlayerPrefs.GetString("SecretKey"));

        // closing the panel returns to scanning
        Driver.Scan("card", "k1001");
        // Backend.Console collects the backend's output, and the scan request must carry the saved
        // code as its invite code.
        Assert.Contains("Product k1001 asked with invite code YX2017CD", Backend.Console.ToString());
    }

    [Fact]
    public void NativeAppStartsResumesAndDismisses()
    {
        // 0_Launch receives NStartUnity "1" first, and Step lets the scene that follows finish
        // loading before the hint and guide are tapped.
        Driver.LoadScene("0_Launch");
        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Driver.Step();
        Driver.Click("HintPanel");
        Driver.Click("GuidePage");
        // DiscoverFather leaves scanning, so both the camera and recognition are stopped.
        Driver.Click("DiscoverFather");
        Assert.False(CameraDevice.Instance.Started || Recognising());

        // A second NStartUnity "1" resumes in place: the camera and recognition restart with
        // continuous autofocus, and the hint panel stays dismissed.
        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Assert.True(CameraDevice.Instance.Started && Recognising());
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Focus);
        Assert.False(Driver.Find("HintPanel").activeSelf);

        Driver.Scan("card", "k1001");
        // After a scan, NDismissAV named StartVideo shrinks the video plane to zero scale; the
        // LogView form with lastView hongbao does the same and leaves recognition running.
        Driver.Send("YXUnityAPI", "NDismissAV", "{\"name\":\"StartVideo\"}");
        Assert.Equal(Vector3.zero, Driver.Find("CloudRecoTarget/VideoPlane").transform.localScale);
        Driver.Scan("card", "k1003");
        Driver.Send("YXUnityAPI", "NDismissAV", "{\"name\":\"LogView\",\"body\":{\"lastView\":\"hongbao\"}}");
        Assert.Equal(Vector3.zero, Driver.Find("CloudRecoTarget/VideoPlane").transform.localScale);
        Assert.True(Recognising());

        // The HintPanel reference is taken before the Photo dismissal, and after one frame Unity's
        // overloaded == reports it as destroyed.
        GameObject before = Driver.Find("HintPanel");
        Driver.Send("YXUnityAPI", "NDismissAV", "{\"name\":\"Photo\"}");
        Driver.Step();
        Assert.True(before == null);
        Assert.False(Driver.Find("HintPanel").activeSelf);   // the tap is replayed

        // NStartUnity "2" leaves a UnityNativeManager object in the scene, and the following "1"
        // brings back a scene that has a HintPanel.
        Driver.Send("YXUnityAPI", "NStartUnity", "2");
        Assert.NotNull(Driver.Find("UnityNativeManager"));
        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Driver.Step();
        Assert.NotNull(Driver.Find("HintPanel"));
    }

    [Fact]
    public void CalmezoButtons()
    {
        Driver.LoadScene("CALMEZO");
        // With reachability off, one frame is enough for NetHint to show its offline text.
        Application.SetInternetReachable(false);
        Driver.Step();
        Assert.Equal("没有连网", Get<Text>("NetHint").text);
        // Once NetHint has been tapped, a later loss of connection does not show it again, even
        // when the connection comes back in between.
        Driver.Click("NetHint");
        Application.SetInternetReachable(true);
        Driver.Step();
        Application.SetInternetReachable(false);
        Driver.Step();
        Assert.False(Driver.Find("NetHint").activeSelf);

        // The back button asks native to stop Unity with 0, loads the lead page and records exit
        // under ClickHint.
        Driver.Click("BackButtonFather");
        Assert.True(Logged("native: StopUnity 0"));
        Assert.NotNull(Driver.Find("LeadPageRoot"));
        Assert.Equal("exit", PlayerPrefs.GetString("ClickHint"));

        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Driver.Step();
        Driver.Click("HintPanel");
        Driver.Click("GuidePage");
        // Each tap on the flash button toggles the torch.
        Driver.Click("FlashButtonFather");
        Assert.True(CameraDevice.Instance.TorchOn);
        Driver.Click("FlashButtonFather");
        Assert.False(CameraDevice.Instance.TorchOn);

        // TestButton toggles recognition on and off; STChangeBTN swaps recognition for the
        // STCamera object and then back.
        Driver.Click("TestButton");
        Assert.False(Recognising());
        Driver.Click("TestButton");
        Assert.True(Recognising());
        Driver.Click("STChangeBTN");
        Assert.True(!Recognising() && Driver.Find("STCamera").activeSelf);
        Driver.Click("STChangeBTN");
        Assert.True(Recognising() && !Driver.Find("STCamera").activeSelf);

        // Typing in the password field pauses recognition while the edit lasts; a resume from
        // native ends the edit.
        Driver.Click("SecretKeyBtnFather");
        Driver.Type("PasswordCanvas/SecretKeyInputField", "YX20");
        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Driver.Step();
        // the edit has ended: the field no longer closes recognition
        Assert.True(Recognising());
        Driver.Click("PasswordCanvas/CloseBtn");

        // After DiscoverFather stops the camera, a resume followed by UserFather asks native to
        // stop Unity with code 4.
        Driver.Click("DiscoverFather");
        Assert.False(CameraDevice.Instance.Started);
        Driver.Send("YXUnityAPI", "NStartUnity", "1");
        Driver.Click("UserFather");
        Assert.True(Logged("native: StopUnity 4"));
    }
}
