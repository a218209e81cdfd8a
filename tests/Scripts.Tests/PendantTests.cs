/*
 * Exercises the GRYO camera scene, where themes list pendants and the chosen pendant's model is
 * loaded from a downloaded asset bundle under modelRoot. Helpers resolve files under
 * persistentDataPath and return modelRoot's first child, or null. They check activeInHierarchy, so
 * an object counts as shown only if its parents are active too. Tests cover downloading and disk
 * caching recorded in pendantConfig.txt, photo and ten-second video capture reported to native,
 * red-packet taps with a secret input, and touch gestures that move, scale and hide the model.
 * Native replies arrive through UnityNativeManager's NativeMessage.
 */
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Scripts.Tests;

public class PendantTests : AppTest
{
    static string Data(string file) { return Path.Combine(Application.persistentDataPath, file); }

    /// <summary>
    /// The leading slash finds modelRoot at the scene root. The null result when no model stands is
    /// what the WaitUntil and Assert.Null checks depend on.
    /// </summary>
    static Transform Model() { Transform root = Driver.Find("/modelRoot").transform; return root.childCount > 0 ? root.GetChild(0) : null; }

    static bool Shown(string path) { return Driver.Find(path).activeInHierarchy; }

    /// <summary>Opens the camera and waits until the first theme's first pendant stands.</summary>
    static void StartCamera()
    {
        // Each call reloads the scene, so a second call in one test acts as a new start that reads
        // whatever the first left on disk.
        Driver.LoadScene("GRYO");
        Assert.True(Driver.WaitUntil(() => Model() != null, 3));
    }

    [Fact]
    public void ThemesPendantsAndTheirModels()
    {
        Driver.LoadScene("GRYO");
        // The tip text comes from the eTips prefab; when recording is allowed, the tips object
        // hides after 3 s.
        Assert.Equal("相 机", Get<Text>("eTips(Clone)/Text").text);
        Assert.True(Shown("MainPanel/tips"));
        Driver.Wait(3);
        Assert.False(Shown("MainPanel/tips"));

        Assert.Equal("节日", Get<Text>("ThemeRect/Grid/item0/Text").text);
        Assert.Equal("萌宠", Get<Text>("ThemeRect/Grid/item1/Text").text);
        Assert.True(Get<UIToggle>("ThemeRect/Grid/item0").isOn);
        // The first pendant's image and bundle are downloaded at start, and the config line for
        // 101 holds the bundle's file name at index 10.
        Assert.True(File.Exists(Data("YXImage/101")));
        Assert.NotEqual("blank", Get<Image>("Grid/101/Image").sprite.name);
        string[] line = Singleton<TxtUtils>.Instance().readFileByLine(Data("pendantConfig.txt"), "101");
        Assert.Equal("101.assetbundle", line[10]);
        Assert.True(File.Exists(Data("YXAssetBundle/101.assetbundle")));
        Transform model = Model();
        Assert.Equal("101", model.name);
        // The model stands 7 units ahead, turned 180° about y, with a BoxCollider so taps can hit
        // it.
        Assert.Equal(new Vector3(0, 0, 7), model.localPosition);
        Assert.Equal(new Vector3(0, 180, 0), model.localEulerAngles);
        Assert.NotNull(model.GetComponent<BoxCollider>());

        // Pendant 102 is not downloaded yet, so its icon shows and its progress is full. A click
        // resets the progress, downloads the bundle and swaps in its model.
        Assert.True(Shown("Grid/102/downloadImage"));
        Assert.Equal(1, Get<Image>("Grid/102/progress").fillAmount);
        Driver.Click("Grid/102");
        Assert.Equal(0, Get<Image>("Grid/102/progress").fillAmount);
        Assert.False(Shown("Grid/102/downloadImage"));
        Assert.Equal("102", Model().name);
        Assert.True(File.Exists(Data("YXAssetBundle/102.assetbundle")));

        // Clicking Grid/Item0 leaves modelRoot with no child.
        Driver.Click("Grid/Item0");
        Assert.Null(Model());
    }

    [Fact]
    public void ASecondStartLoadsFromDiskAndAChangedUrlShowsTheRedPoint()
    {
        StartCamera();
        // Downloading 102 first gets it into the config. Then 101's files are overwritten with
        // marker text and 102's recorded abUrl is changed, so the next start shows what it reads
        // from disk and what it compares.
        Driver.Click("Grid/102");
        File.WriteAllText(Data("YXImage/101"), "cached");
        File.WriteAllText(Data("YXAssetBundle/101.assetbundle"), "cached");
        Singleton<TxtUtils>.Instance().writeUnit(Data("pendantConfig.txt"), "102", "abUrl", "http://api.example/files/old.bundle");

        // The marker text survives, so 101 was loaded from disk. 102's stored URL no longer
        // matches, so its red point shows until it is clicked.
        StartCamera();
        Assert.Equal("101", Model().name);
        Assert.Equal("cached", File.ReadAllText(Data("YXImage/101")));
        Assert.Equal("cached", File.ReadAllText(Data("YXAssetBundle/101.assetbundle")));
        Assert.NotEqual("blank", Get<Image>("Grid/101/Image").sprite.name);
        Assert.False(Shown("Grid/101/RedPoint"));
        Assert.True(Shown("Grid/102/RedPoint"));

        Driver.Click("Grid/102");
        Assert.False(Shown("Grid/102/RedPoint"));
        Assert.Equal("102", Model().name);
    }

    [Fact]
    public void WithoutRecordPermissionTheTipHidesAtOnce()
    {
        // The device model is set only around the load and cleared in finally so that later tests
        // see no value; with this model the tip is hidden at once.
        Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "HideTestPhone");
        try { Driver.LoadScene("GRYO"); }
        finally { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", null); }
        Assert.Equal("相 机", Get<Text>("eTips(Clone)/Text").text);
        Assert.False(Shown("MainPanel/tips"));
    }

    [Fact]
    public void PhotoThenNativeBack()
    {
        StartCamera();
        Driver.Click("StartBTN");
        // A tap on StartBTN takes a photo; WaitUntil polls for the CameraShot request, whose
        // filename is relative to persistentDataPath.
        Assert.True(Driver.WaitUntil(() => Pushed("CameraShot") != null, 3));
        Assert.True(File.Exists(Data((string)Pushed("CameraShot")["filename"])));
        Assert.False(Shown("MainPanel"));
        Assert.False(Shown("ScrollPanel"));
        Assert.True(Shown("eWaterMark(Clone)"));

        // NativeBack restores both panels and removes the watermark at once; after one more frame
        // the theme grid holds two items and model 101 stands again.
        Driver.Send("UnityNativeManager", "NativeMessage", "NativeBack");
        Assert.True(Shown("MainPanel"));
        Assert.True(Shown("ScrollPanel"));
        Assert.Null(Driver.Find("eWaterMark(Clone)"));
        Driver.Step();
        Assert.Equal(2, Driver.Find("ThemeRect/Grid").transform.childCount);
        Assert.Equal("101", Model().name);
    }

    [Fact]
    public void HoldingTheShutterRecordsTenSeconds()
    {
        StartCamera();
        // Holding the shutter for a second asks native to start recording, and recording begins in
        // Unity only when native answers with StartRecord.
        Driver.Hold("StartBTN", 1);
        Assert.NotNull(Pushed("StartRecord"));

        Driver.Send("UnityNativeManager", "NativeMessage", "StartRecord");
        Assert.False(Shown("MainPanel"));
        // No progress-bar prefab is created; about 6.3 s in, the slider on ClickStopCAPBTN is
        // roughly half full, and StopRecord is sent by 11.3 s.
        Driver.Wait(1.1f);
        Assert.Null(Driver.Find("eProgressBar(Clone)"));
        Driver.Wait(5.2f);
        Assert.InRange(Get<Image>("ClickStopCAPBTN/ProgressSlider").fillAmount, 0.45f, 0.55f);
        Assert.Null(Pushed("StopRecord"));
        Driver.Wait(5);
        Assert.NotNull(Pushed("StopRecord"));
        Assert.Null(Driver.Find("eProgressBar(Clone)"));

        // The log is not cleared, so a second recording stopped by hand after 1.3 s makes two
        // StopRecord lines in total.
        Driver.Send("UnityNativeManager", "NativeMessage", "StartRecord");
        Driver.Wait(1.3f);
        Driver.Click("ClickStopCAPBTN");
        Assert.Equal(2, Log.Count(l => l.Contains("\"StopRecord\"")));
    }

    /// <summary>A short tap on the model in the middle of the screen, then a frame for the backend's answer.</summary>
    static void TapModel() { Driver.Touch(375, 667); Driver.Step(); }

    [Fact]
    public void RedPacketPendants()
    {
        StartCamera();
        // Pendant 101's tap sends product 1002 in the CameraRed URL.
        TapModel();
        Assert.Contains("pid=1002", (string)Pushed("CameraRed")["url"]);

        // Pendant 102 shows a secret input. A wrong code is cleared and still gives 1002, while
        // 88888888 gives 1004.
        Driver.Click("Grid/102");
        Assert.True(Shown("MainPanel/SecretInput"));
        Driver.Type("MainPanel/SecretInput", "1234");
        TapModel();
        Assert.Equal("", Get<InputField>("MainPanel/SecretInput").text);
        Assert.Contains("pid=1002", (string)Pushed("CameraRed")["url"]);
        Driver.Type("MainPanel/SecretInput", "88888888");
        TapModel();
        Assert.Contains("pid=1004", (string)Pushed("CameraRed")["url"]);
    }

    [Fact]
    public void TouchMovesScalesAndHides()
    {
        StartCamera();
        // Theme item1 lists pendant 201.
        Driver.Click("ThemeRect/Grid/item1");
        Driver.Click("Grid/201");
        Transform model = Model();
        Assert.Equal("201", model.name);

        // The drag moves 75 by 133 pixels, and the model moves 0.45 and 0.8 units, about 0.006
        // units per pixel on both axes, with z kept at 7.
        Driver.Drag(375, 667, 450, 800, 0.3f);
        Assert.Equal(0.45f, model.localPosition.x, 2);
        Assert.Equal(0.8f, model.localPosition.y, 2);
        Assert.Equal(7, model.localPosition.z);
        // A pinch by a factor of 2 doubles the model's scale.
        Driver.Pinch(2);
        Assert.Equal(2, model.localScale.x, 3);

        // A touch near the top leaves the scroll panel shown. One near the bottom hides it and the
        // pendant background, and switches the listener to full-screen mode.
        Driver.Touch(100, 200);
        Assert.True(Shown("ScrollPanel"));
        Driver.Touch(100, 1200);
        Assert.False(Shown("ScrollPanel"));
        Assert.False(Shown("ePendant(Clone)/Background"));
        Assert.Equal(TouchListener.MODE_FULL_SCREEN, model.GetComponent<TouchListener>().mode);
        // a drag that ends as two fingers lift does not carry over to a touch beside the model
        Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(x, y), phase = phase }; }
        // Raw touches are fed frame by frame: one finger begins, a second joins, and both end
        // together. The drag beside the model that follows must leave its position unchanged.
        Input.SetTouches(Finger(450, 800, TouchPhase.Began));
        Driver.Step();
        Input.SetTouches(Finger(450, 800, TouchPhase.Moved), Finger(600, 900, TouchPhase.Began));
        Driver.Step();
        Input.SetTouches(Finger(450, 800, TouchPhase.Ended), Finger(600, 900, TouchPhase.Ended));
        Driver.Step();
        Vector3 at = model.localPosition;
        Driver.Drag(100, 1200, 200, 1250, 0.2f);
        Assert.Equal(at, model.localPosition);
        // HideBTN brings the panel back and sets the listener to half-screen mode.
        Driver.Click("HideBTN");
        Assert.True(Shown("ScrollPanel"));
        Assert.Equal(TouchListener.MODE_HALF_SCREEN, model.GetComponent<TouchListener>().mode);

        // Escape asks native to go back, and RightBTN removes both the model and the pendant
        // prefab.
        Driver.Key("Escape");
        Assert.NotNull(Pushed("Back"));
        Driver.Click("RightBTN");
        Assert.Null(Model());
        Assert.Null(Driver.Find("ePendant(Clone)"));
    }
}
