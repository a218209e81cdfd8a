using System.Net;
using System.Text.RegularExpressions;
using CFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scripts.Tests;

/// <summary>The backend stand-in, started once in-process on a free port; every request goes to it as to a proxy.</summary>
public sealed class Backend : IDisposable
{
    readonly Microsoft.AspNetCore.Builder.WebApplication app;

    /// <summary>What the backend prints, where its SMS codes appear.</summary>
    public static readonly StringWriter Console = new StringWriter();

    public Backend()
    {
        System.Console.SetOut(TextWriter.Synchronized(Console));
        app = BackendServer.Start("http://127.0.0.1:0");
        HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
        SceneBook.RegisterAll();
    }

    public void Dispose() { app.StopAsync().Wait(); }
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<Backend> { }

/// <summary>Each test starts the app afresh: no objects, empty PlayerPrefs and files, the native app's default answers.</summary>
[Collection("App")]
public abstract class AppTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected AppTest()
    {
        Driver.Reset();
        Application.SetPersistentDataPath(Directory.CreateTempSubdirectory("app-test").FullName);
        HintPanel.clickHintPanel = false;
        NewLogInScript._instance = null;
        Engine.Log += Log.Add;
    }

    public void Dispose() { Engine.Log -= Log.Add; Driver.Reset(); }

    protected bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

    /// <summary>The body of the last message named name that the scripts pushed to the native app, or null.</summary>
    protected System.Collections.Hashtable Pushed(string name)
    {
        return Log.Where(l => l.StartsWith("native: PushAV "))
            .Select(l => (System.Collections.Hashtable)JSON.JsonDecode(l.Substring("native: PushAV ".Length)))
            .LastOrDefault(h => (string)h["name"] == name)?["body"] as System.Collections.Hashtable;
    }

    static int phones;

    /// <summary>A phone number no other test has used (the backend keeps its users for the whole run).</summary>
    protected static string NewPhone() { return "1380000" + Interlocked.Increment(ref phones).ToString("D4"); }

    /// <summary>The last SMS code the backend sent to this phone.</summary>
    protected static string SmsCode(string phone)
    {
        return Regex.Matches(Backend.Console.ToString(), "SMS to " + phone + ": code (\\d+)").Last().Groups[1].Value;
    }

    /// <summary>Registers a user through YXNet as the app does: a type 01 code, then the register call.</summary>
    protected static void Register(string phone, string pwd, string nick)
    {
        bool done = false;
        CSingleton<YXNet>.Instance().GetVcode(phone, "01", m => done = true);
        Driver.WaitUntil(() => done, 5);
        done = false;
        CSingleton<YXNet>.Instance().Register(phone, SmsCode(phone), pwd, nick, m => done = m.result == 1);
        Assert.True(Driver.WaitUntil(() => done, 5));
    }

    /// <summary>Types the phone and password into the open GRYO log-in screen and taps its log-in button.</summary>
    protected static void TypeLogIn(string phone, string pwd)
    {
        Driver.Type("LogInPanel/PhoneInputImage/PhoneInputField", phone);
        Driver.Type("LogInPanel/PasswordInputImage/PasswordInputField", pwd);
        Driver.Click("LogInPanel/LogInBtn");
    }

    protected static T Get<T>(string path) where T : Component { return Driver.Find(path).GetComponent<T>(); }

    protected static float Scale(string path) { return Driver.Find(path).transform.localScale.x; }

    protected static string Label(string path) { return Get<UnityEngine.UI.Text>(path).text; }

    /// <summary>Cloud recognition searches and the card's image target is on.</summary>
    protected static bool Recognising()
    {
        Vuforia.CloudRecoBehaviour r = Get<Vuforia.CloudRecoBehaviour>("CloudRecognition");
        return r.enabled && r.CloudRecoEnabled && Get<Vuforia.ImageTargetBehaviour>("CloudRecoTarget").enabled;
    }

    /// <summary>Opens CALMEZO, taps the hint and, on a first start, the guide page.</summary>
    protected static void StartScanning()
    {
        Driver.LoadScene("CALMEZO");
        Driver.Click("HintPanel");
        if (Scale("GuidePage") == 1) Driver.Click("GuidePage");
    }
}
