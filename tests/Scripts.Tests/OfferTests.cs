/*
 * Checks the offers that appear when the scan screen goes a few seconds without a result. A text
 * offer's tap opens a web page through the native OpenWeb call. A store hint shows an image, a
 * distance and a compass needle. The screen also has to fall back when the offer request gets no
 * reply. Locations are set with Input.SetLocation before the scene loads, so the distances and
 * compass sectors in the assertions follow from those coordinates and the backend's store.
 */
using System.Collections;
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Scripts.Tests;

/// <summary>The server's offer in CALMEZO (a text offer or a store hint) and TestServerInfo in 0_Launch.</summary>
public class OfferTests : AppTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test in the
    /// class.
    /// </summary>
    public OfferTests()
    {
        // the app's singletons outlive a scene: a fresh start has opened no web page
        CSingleton<CALMEZONativelyInteractManager>.Instance().isShowH5 = false;
    }

    /// <summary>
    /// Reads the needle's z Euler angle in degrees, which Unity reports in the range 0 to 360, so
    /// it can be compared with a sector's range.
    /// </summary>
    static float Turn(string path) { return Driver.Find(path).transform.localEulerAngles.z; }

    [Fact]
    public void TextOfferAfterTheHintSitsUntouchedOpensTheWebPage()
    {
        Input.SetLocation(116.5f, 39.9f);
        Driver.LoadScene("CALMEZO");
        Driver.Wait(4);
        Assert.True(Driver.Find("ServerPost").activeSelf);
        Assert.True(Driver.Find("WordHint").activeSelf);

        Driver.Click("WordHint");

        Assert.False(Driver.Find("ServerPost").activeSelf);
        Assert.False(Driver.Find("WordHint").activeSelf);
        Assert.False(Recognising());
        // The OpenWeb line carries JSON after its prefix; decoding it into Hashtables lets the url
        // and the hongbao pid and req be read.
        string line = Log.Last(l => l.StartsWith("native: OpenWeb "));
        Hashtable web = (Hashtable)JSON.JsonDecode(line.Substring("native: OpenWeb ".Length));
        Assert.Equal("http://h5.example/offer.html", web["url"]);
        Assert.Equal(0, ((Hashtable)web["hongbao"])["pid"]);
        Assert.Equal(-1, ((Hashtable)web["hongbao"])["req"]);

        // a second text offer, after a failed scan: one tap, one page request
        Driver.Click("HintPanel");
        Driver.Click("GuidePage");
        // Seven seconds covers the failed scan that comes before the second offer. The log is
        // cleared after that wait, so the single ShowH5 line belongs to this tap.
        Driver.Wait(7);
        Log.Clear();
        Driver.Click("WordHint");
        Assert.Single(Log, l => l.StartsWith("YX_LOG_ShowH5Jsonnnnnnnnnn"));
    }

    [Fact]
    public void AnOfferWithNoReplyLetsScanningGoOn()
    {
        // The default proxy is process-wide, so it is saved here and restored in finally. Pointing
        // it at port 1 on loopback leaves the offer request with no reply.
        System.Net.IWebProxy backend = System.Net.Http.HttpClient.DefaultProxy;
        StartScanning();
        try
        {
            System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:1");
            // At 5.5 s recognition is paused while the offer request is pending; 1.5 s more lets
            // the screen give up, hide ServerPost and resume scanning.
            Driver.Wait(5.5f);
            Assert.False(Recognising());
            Driver.Wait(1.5f);
        }
        finally { System.Net.Http.HttpClient.DefaultProxy = backend; }
        Assert.False(Driver.Find("ServerPost").activeSelf);
        Assert.True(Recognising());
    }

    [Fact]
    public void StoreHintShowsImageDistanceAndCompassOfEachOffer()
    {
        Input.SetLocation(116.4290f, 39.8875f);
        Driver.LoadScene("CALMEZO");
        // The blank texture is captured before the reply so the test can see it replaced by the
        // store image.
        Texture blank = Get<RawImage>("PositionHint/Bg").texture;
        Driver.Wait(3.5f);

        Assert.True(Driver.Find("PositionHint").activeInHierarchy);
        Assert.NotSame(blank, Get<RawImage>("PositionHint/Bg").texture);
        Assert.Equal("101.8 米", Get<Text>("PositionHint/DistanceText").text);
        Assert.InRange(Turn("CompassFather"), 285, 315);   // sector 10: the store lies north-east
        Assert.False(Recognising());

        // ClickGoOn hides the offer and turns the needle back to 0.
        Driver.Click("ClickGoOn");

        Assert.False(Driver.Find("ServerPost").activeSelf);
        Assert.False(Driver.Find("PositionHint").activeSelf);
        Assert.Equal(0, Turn("CompassFather"));

        // a second offer, after a failed scan elsewhere, shows its own reply
        Input.SetLocation(116.4330f, 39.8900f);
        Driver.Click("HintPanel");
        Driver.Click("GuidePage");
        Driver.Wait(7);
        // A different location must give a different distance, so this text proves the second
        // reply is the one shown.
        Assert.Equal("339.1 米", Get<Text>("PositionHint/DistanceText").text);
        Driver.Click("ClickGoOn");
        Assert.True(Recognising());
    }

    [Fact]
    public void TestServerInfoShowsTheStoreOnATouch()
    {
        Driver.LoadScene("0_Launch");
        // each reply turns the needle afresh
        for (int i = 0; i < 3; i++)
        {
            // Three touches bring three replies, and the assertions read the state after the last
            // one; this scene writes the distance without the space CALMEZO puts before 米.
            Driver.Touch(100, 200);
            Driver.Wait(1);
        }

        Assert.Equal("377.2米", Get<Text>("TestServerInfo/DistanceText").text);
        Assert.InRange(Turn("TestServerInfo/Compass"), 315, 345);   // sector 11
        Assert.NotNull(Get<RawImage>("TestServerInfo/Image").texture);
    }
}
