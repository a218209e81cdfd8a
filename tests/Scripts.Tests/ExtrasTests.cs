/*
 * Tests the features outside the log-in flow, each run from the fresh app that AppTest sets up.
 * They cover the menu extras that need a log-in before they push to the native app, the launch
 * scene's buttons and lead pages, several YXNet calls answered by the in-process backend, the scan
 * tips, and how the product model parses sizes. Each test drives the app with Driver clicks,
 * swipes and waits. It then checks the scene, the captured log, or the messages pushed to the
 * native app. Network replies are awaited with Driver.WaitUntil and a five-second limit.
 */
using System.Text.RegularExpressions;
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Scripts.Tests;

public class ExtrasTests : AppTest
{
    /// <summary>
    /// Reads the hint label on the GRYO log-in screen, which the menu extras fill when nobody is
    /// logged in.
    /// </summary>
    static string Hint() { return Get<Text>("LogInPanel/LogInHintImage/Text").text; }

    static Vector3 At(string path) { return Driver.Find(path).transform.localPosition; }

    /// <summary>The pages at left, centre and right, as the names of the points they rest on.</summary>
    static string Pages()
    {
        // First throws if the page rests on none of the three points, so Pages is only called
        // after the pages have stopped, following a Driver.Wait(2).
        string Point(string page) => new[] { "SwapLeft", "SwapCenter", "SwapRight" }.First(p => At(p) == At(page));
        // Example: "SwapCenter,SwapRight,SwapRight" means page 1 is centred and pages 2 and 3 both
        // sit on the right point.
        return string.Join(",", new[] { "LeadPage1", "LeadPage2", "LeadPage3" }.Select(Point));
    }

    [Fact]
    public void MenuExtrasAskForLogInThenReachTheNativeApp()
    {
        string phone = NewPhone();
        Register(phone, "secret1", "Tom");
        Driver.LoadScene("GRYO");
        Driver.Click("MenuBTN");

        // Before log-in, both the UGC button and the red-bag button open the log-in panel with the
        // same hint, and Upload is never pushed.
        Driver.Click("UGCBTN");
        Assert.True(Driver.Find("LogInPanel").activeInHierarchy);
        Assert.Equal("请您先登陆", Hint());
        Assert.Null(Pushed("Upload"));
        // Closes the panel so that the second button is tried with the panel shut.
        Driver.Click("LogInPanel/LogInCloseShow/CloseFatherBtn");
        Driver.Click("LogInRedBagBTN");
        Assert.True(Driver.Find("LogInPanel").activeInHierarchy);
        Assert.Equal("请您先登陆", Hint());

        TypeLogIn(phone, "secret1");
        // Gives the log-in reply and the panel's own timed close two seconds before the buttons
        // are tapped again.
        Driver.Wait(2);
        Driver.Click("LogInRedBagBTN");
        // The red-bag URL carries the uid stored by the log-in, so this check also proves that
        // YXConfigurationManager.Uid was set.
        Assert.Equal("http://h5.example/hb/balance?userid=" + YXConfigurationManager.Uid, Pushed("UIRedPacket")["url"]);
        Driver.Click("UGCBTN");
        Assert.NotNull(Pushed("Upload"));
        // The Vision URL is built from the device id and the version, with os=1 and pver=1 fixed.
        Driver.Click("VisionBTN");
        Assert.Equal("http://cms.vendor-portal.example/activity/view/list.do?did=" + YXConfigurationManager.did
            + "&ver=" + YXConfigurationManager.ver + "&os=1&pver=1", Pushed("Vision")["url"]);
    }

    [Fact]
    public void LaunchButtonsLoadTheScenes()
    {
        Driver.LoadScene("0_Launch");
        // Each Gui press loads another scene, which is why 0_Launch is loaded again before the
        // second press; each check looks for a root object of the scene that was reached.
        Driver.Gui(0);
        Assert.NotNull(Driver.Find("/ContentManager"));
        Driver.LoadScene("0_Launch");
        Driver.Gui(1);
        Assert.NotNull(Driver.Find("/UnityNativeManager"));
        // After the second press the launch scene's lead-page root is gone.
        Assert.Null(Driver.Find("/LeadPageRoot"));
    }

    [Fact]
    public void LeadPagesSlideOneASwipeWithinTheThree()
    {
        Driver.LoadScene("0_Launch");
        // After a right swipe on the first page, page 1 is still centred and the other two wait on
        // the right.
        Driver.Swipe("right");
        Driver.Wait(2);
        Assert.Equal("SwapCenter,SwapRight,SwapRight", Pages());
        Driver.Swipe("left");
        Driver.Wait(2);
        Assert.Equal("SwapLeft,SwapCenter,SwapRight", Pages());
        // Two swipes with no wait between them: only the left one shows in the result, so the
        // right swipe made during the slide is dropped.
        Driver.Swipe("left");
        Driver.Swipe("right");
        Driver.Wait(2);
        Assert.Equal("SwapLeft,SwapLeft,SwapCenter", Pages());
        // On the last page a further left swipe changes nothing.
        Driver.Swipe("left");
        Driver.Wait(2);
        Assert.Equal("SwapLeft,SwapLeft,SwapCenter", Pages());
        Driver.Swipe("right");
        Driver.Wait(2);
        Assert.Equal("SwapLeft,SwapCenter,SwapRight", Pages());
    }

    [Fact]
    public void ThemelistLogsEachThemesContentAndUrls()
    {
        Singleton<YXNet>.Instance().GetThemelist();
        // Exactly two log lines must contain "000 "; testing for == 2 rather than >= 2 also fails
        // the test if a third such line appears.
        Assert.True(Driver.WaitUntil(() => Log.Count(l => l.Contains("000 ")) == 2, 5));
        // The content is followed by its two URLs with no separator between them.
        Assert.Contains("节日挂件000 http://api.example/files/blank.pnghttp://api.example/files/pendant.bundle", Log);
    }

    [Fact]
    public void UgcVideoUploadsTheFileAndAnswersItsId()
    {
        string file = Path.Combine(Application.persistentDataPath, "rec.mp4");
        // 3000 bytes counting 0..255 and wrapping around, so the byte-for-byte comparison below
        // catches truncation or re-encoding.
        File.WriteAllBytes(file, Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
        YXUgcVideoModel model = null;
        Singleton<YXNet>.Instance().UgcVideo(file, m => model = m);
        Assert.True(Driver.WaitUntil(() => model != null, 5));
        Assert.Equal(1, model.result);
        // The backend prints the path where it saved the upload; the path is picked out by the
        // returned ugc_id and its bytes are compared with the source file.
        string saved = Regex.Match(Backend.Console.ToString(), "UGC saved: (\\S*" + model.body.ugc_id + "\\.mp4)").Groups[1].Value;
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(saved));
    }

    [Fact]
    public void CallsWithoutACallbackStillComplete()
    {
        Singleton<YXNet>.Instance().GrantHB("1002", "3");
        Singleton<YXNet>.Instance().GetArLbsData();
        Singleton<YXNet>.Instance().LogIn(NewPhone(), "secret1");
        // Each call is made without a callback; all three log lines must appear, and no Exception
        // may be logged after one more Step.
        Assert.True(Driver.WaitUntil(() => Logged("balance_url") && Logged("YX_LOG_RESPONSE") && Logged("XYLOG_用户登录接口"), 5));
        Driver.Step();
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void VisionRequestAnswersTheNewsList()
    {
        VisionModel model = null;
        Singleton<YXNet>.Instance().VisionRequest(m => model = m);
        Assert.True(Driver.WaitUntil(() => model != null, 5));
        Assert.Equal(1, model.result);
        Assert.Equal(new[] { "http://news.example/hot/1.html", "http://news.example/hot/2.html" }, model.body.list.Select(n => n.url));
        Assert.Equal("本周热门活动", model.body.list[0].title);
    }

    [Fact]
    public void ScanTipsAlternateAndTheSecondAsksForHelp()
    {
        Driver.LoadScene("GRYO");
        // The first call shows the aiming tip and the second the tip that offers help; tapping
        // that tip pushes the Help page URL to the native app.
        Singleton<TipsManager>.Instance().showScanTips();
        Driver.Step();
        Assert.Equal("请对准品牌logo、图片扫描", Get<Text>("eTips(Clone)/Text").text);
        Singleton<TipsManager>.Instance().showScanTips();
        Driver.Step();
        Assert.Equal("是否查看扫描图?>>", Get<Text>("eTips(Clone)/Text").text);
        Driver.Click("eTips(Clone)/Text");
        Assert.Equal("http://p.file.example/static/html/tishi.html", Pushed("Help")["url"]);
    }

    [Fact]
    public void ProductModelSizesAndRatios()
    {
        CALMEZOProductModel Model(string body) => CALMEZOProductModel.initWithHashTable((System.Collections.Hashtable)JSON.JsonDecode(
            "{\"result\":1,\"message\":\"ok\",\"body\":{\"pid\":\"1\",\"type\":2,\"url\":\"u\"," + body + "}}"));
        // picWH splits on '|' into IW and IH, and videoWH splits on '_' into VW and VH.
        CALMEZOProductModel m = Model("\"picWH\":\"800|400\",\"videoWH\":\"1280_720\",\"hongbao\":{\"delay_time\":3}");
        Assert.Equal((1280f, 720f, 1280f / 720f), (m.VW, m.VH, m.VAspectRatio));
        // AspectRatio is a tenth of IW/IH: 800/400 = 2, times 0.1 gives 0.2. VAspectRatio is plain
        // VW/VH.
        Assert.Equal((800f, 400f, 0.2f), (m.IW, m.IH, m.AspectRatio));
        Assert.Equal(3, m.delay_time);
        m = Model("\"picWH\":\"600|900\"");
        // With no videoWH, VAspectRatio comes out as 0 and nothing divides by zero.
        Assert.Equal((0f, 600f, 900f), (m.VAspectRatio, m.IW, m.IH));
        Assert.Equal(600f / 900f * 0.1f, m.AspectRatio, 5);
        // Parsing the model also reports result code 1 to the native app.
        Assert.Contains("native: PostProcdutResultCode 1", Log);
    }
}
