/*
 * Walks the CALMEZO scanning flow. The hint and guide pages come before recognition starts. A
 * known card plays its video and an unknown one does not. Losing the card moves the video to a
 * copy plane. The red-packet ball opens the hongbao page, depending on whether the user is logged
 * in. ScanCard waits up to 2 s for the video player to reach PLAYING, then one more frame. Static
 * fields such as HintPanel.clickHintPanel and the managers' _instance persist across scene loads,
 * and the tests reset or read them directly.
 */
using UnityEngine;
using Xunit;

namespace Scripts.Tests;

public class ScanTests : AppTest
{
    /// <summary>Scans a card and waits until its video has loaded.</summary>
    static void ScanCard(string key)
    {
        Driver.Scan("card", key);
        Assert.True(Driver.WaitUntil(() => Get<MediaPlayerCtrl>("CloudRecoTarget/VideoPlane").GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, 2));
        Driver.Step();
    }

    [Fact]
    public void HintThenGuideThenScanning()
    {
        Driver.LoadScene("CALMEZO");
        // Before the hint is dismissed nothing is recognised, the flash button is hidden and
        // BottomMenu is at scale 0.
        Assert.True(Driver.Find("HintPanel").activeInHierarchy);
        Assert.False(Recognising());
        Assert.False(Driver.Find("FlashButtonFather").activeInHierarchy);
        Assert.Equal(0, Scale("BottomMenu"));

        Driver.Click("HintPanel");
        Assert.False(Driver.Find("HintPanel").activeInHierarchy);
        Assert.True(Driver.Find("FlashButtonFather").activeInHierarchy);
        foreach (string p in new[] { "BottomMenu", "SecretKeyFather", "SecretKey", "NormalCAP", "Upload", "GuidePage" })
            Assert.Equal(1, Scale(p));
        // A scan before the guide is tapped finds nothing.
        Assert.False(Driver.Scan("card", "k1001"));

        Driver.Click("GuidePage");
        // Tapping the guide stores Once under GuidePage, and the next start reads it and skips the
        // guide.
        Assert.Equal("Once", PlayerPrefs.GetString("GuidePage"));
        Assert.True(Recognising());

        // the next start of the app: no guide, scanning at once
        HintPanel.clickHintPanel = false;
        Driver.LoadScene("CALMEZO");
        Driver.Click("HintPanel");
        Assert.Equal(0, Scale("GuidePage"));
        Assert.True(Recognising());
    }

    [Fact]
    public void ScanACardPlaysItsVideo()
    {
        StartScanning();
        // An unknown key reports result code 0 and sets no video, while a known key reports 1 and
        // loads clip.mp4.
        Driver.Scan("card", "k9999");
        Driver.Step();
        Assert.True(Logged("native: PostProcdutResultCode 0"));
        Assert.Null(Get<MediaPlayerCtrl>("CloudRecoTarget/VideoPlane").m_strFileName);
        Assert.Equal(0, Scale("CloseFather"));

        Driver.Scan("card", "k1001");
        Driver.Step();
        Assert.True(Logged("native: PostProcdutResultCode 1"));
        Assert.EndsWith("/files/clip.mp4", Get<MediaPlayerCtrl>("CloudRecoTarget/VideoPlane").m_strFileName);
        // LoadingPanel sits at scale 2 while the video loads and drops to 0 within 0.3 s.
        Assert.Equal(2, Scale("LoadingPanel"));
        Driver.Wait(0.3f);
        Assert.Equal(0, Scale("LoadingPanel"));
        Assert.NotEqual(0, Scale("CloudRecoTarget/VideoPlane"));
        Assert.Equal(1, Scale("CloseFather"));
        Assert.Equal(0, Scale("BottomMenu"));
    }

    [Fact]
    public void LeaveTheCardThenClose()
    {
        StartScanning();
        ScanCard("k1001");
        // Losing the card moves playback to VideoPlaneCopy, scaled 0.5625 (9/16) in z for a 16:9
        // picture, and shrinks the tracked plane to 0.
        Driver.Lose();
        Assert.Equal(1, Scale("LeaveCardRoot"));
        Assert.True(Get<MeshRenderer>("VideoPlaneCopy").enabled);
        Assert.Equal(new Vector3(1, 1, 0.5625f), Driver.Find("VideoPlaneCopy").transform.localScale);
        Assert.Equal(ShowVideoWay.LeaveCard, LeaveCardManager._instance.showVideoWay);
        Assert.Equal(0, Scale("CloudRecoTarget/VideoPlane"));
        // a press on the copy plane lights its frame until released
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.SetMouse(centre, true);
        Driver.Step();
        Assert.True(Driver.Find("Particle").activeSelf);
        Input.SetMouse(centre, false);
        Driver.Step();
        Assert.False(Driver.Find("Particle").activeSelf);

        // Closing clears both players' file names, hides the leave-card root, brings the bottom
        // menu back and restarts recognition.
        Driver.Click("CloseFather");
        Assert.Null(Get<MediaPlayerCtrl>("CloudRecoTarget/VideoPlane").m_strFileName);
        Assert.Null(Get<MediaPlayerCtrlCopy>("VideoPlaneCopy").m_strFileName);
        Assert.Equal(0, Scale("LeaveCardRoot"));
        Assert.Equal(0, Scale("CloseFather"));
        Assert.Equal(1, Scale("BottomMenu"));
        Assert.True(Recognising());
    }

    [Fact]
    public void RedPacketOpensTheHongbaoPage()
    {
        StartScanning();
        ScanCard("k1002");
        // The red ball appears between 3 and 3.5 s after the video starts.
        Driver.Wait(3);
        Assert.Equal(0, Scale("RedBallButton"));
        Driver.Wait(0.5f);
        Assert.Equal(1, Scale("RedBallButton"));

        // With NIsLogIn 1 the ball opens the hongbao page at once with the card's pid. After
        // NCloseWeb the leave-card root shows and the state is back to Other.
        Driver.Native("NIsLogIn", "1");
        Driver.Click("RedBallButton");
        Assert.Contains(Log, l => l.StartsWith("native: OpenWeb {\"hongbao\":") && l.Contains("\"pid\":\"1002\""));
        Driver.Send("YXUnityAPI", "NCloseWeb", "");
        Assert.Equal(1, Scale("LeaveCardRoot"));
        Assert.Equal(LogInVideoState.Other, LogIn._instance.logInVideoState);

        // logged out, on the copy plane: the prompt; cancel closes it, confirm opens the page
        Driver.Click("CloseFather");
        ScanCard("k1002");
        Driver.Lose();
        Driver.Wait(3.5f);
        // With NIsLogIn 0 the ball opens the LogIn prompt instead of the page.
        Driver.Native("NIsLogIn", "0");
        Driver.Click("RedBallButton");
        Assert.Equal(1, Scale("LogIn"));
        Driver.Click("LogIn/CancelBtn");
        Assert.Equal(0, Scale("LogIn"));
        Driver.Click("RedBallButton");
        // The log is cleared after the second tap on the ball, so the OpenWeb line found must come
        // from the confirm.
        Log.Clear();
        Driver.Click("LogIn/ConfirmBtn");
        Assert.Equal(0, Scale("LogIn"));
        Assert.Contains(Log, l => l.StartsWith("native: OpenWeb {\"hongbao\":"));
        Assert.Equal(LogInVideoState.DontLogInLeaveCard, LogIn._instance.logInVideoState);
        Driver.Send("YXUnityAPI", "NCloseWeb", "");
        Assert.Equal(ShowVideoWay.LeaveCard, LeaveCardManager._instance.showVideoWay);
        Assert.Equal(1, Scale("LeaveCardRoot"));
        Assert.Equal(LogInVideoState.Other, LogIn._instance.logInVideoState);

        // closed before its video loaded: no red ball on the scanning screen
        Driver.Click("CloseFather");
        Driver.Scan("card", "k1002");
        Driver.Click("CloseFather");
        // Four seconds is past the ball's usual delay, yet it stays at scale 0.
        Driver.Wait(4);
        Assert.Equal(0, Scale("RedBallButton"));
    }
}
