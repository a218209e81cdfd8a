/*
 * Covers screen recording on the CALMEZO scan screen: the ten-second normal and scan captures with
 * their countdown, the ways a capture can end early, the share panel and record button, and the
 * microphone that records alongside. Buttons are checked by their scale, 0 hidden and 1 shown,
 * rather than by activation. Requests to native are read with Pushed, which gives null while none
 * of that name was sent; Assert.Empty on it expects one sent with no fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Scripts.Tests;

public class RecordTests : AppTest
{
    /// <summary>
    /// Returns an Image's sprite name, which tells the record button's record0 and record1 states
    /// apart.
    /// </summary>
    static string Sprite(string path) { return Get<Image>(path).sprite.name; }

    [Fact]
    public void NormalCaptureCountsDownThenTellsTheNativeApp()
    {
        StartScanning();
        Driver.Wait(2);
        Driver.Click("NormalCAPFather");
        // Starting a capture hides the flash and capture buttons and shows the countdown.
        Assert.True(Everyplay.IsRecording());
        Assert.Equal(1, Scale("ShowCAPTimeBtn"));
        Assert.Equal(0, Scale("FlashButtonFather"));
        Assert.Equal(0, Scale("NormalCAPFather"));

        // Halfway through the ten seconds the fill is near 0.5 and nothing has been sent. Just
        // past ten seconds recording stops and Reco goes out empty.
        Driver.Wait(5);
        Assert.InRange(Get<Image>("ShowCAPTimeBtn/FillImage").fillAmount, 0.45f, 0.55f);
        Assert.Null(Pushed("Reco"));

        Driver.Wait(5.1f);
        Assert.False(Everyplay.IsRecording());
        Assert.Empty(Pushed("Reco"));
        Assert.Equal(0, Scale("ShowCAPTimeBtn"));
        Assert.Equal(1, Scale("CloseFather"));
        Assert.Equal(1, Scale("CloseFather/CloseBtn"));
    }

    [Fact]
    public void CountdownTapHintAndBottomTabEndACapture()
    {
        StartScanning();
        Driver.Wait(2);
        Driver.Click("NormalCAPFather");
        Driver.Wait(3);
        // Tapping the countdown after 3 s ends the capture early, still sends Reco and restores
        // the buttons.
        Driver.Click("ShowCAPTimeBtn");
        Assert.False(Everyplay.IsRecording());
        Assert.Empty(Pushed("Reco"));
        Assert.Equal(0, Scale("ShowCAPTimeBtn"));
        Assert.Equal(1, Scale("NormalCAPFather"));
        Assert.Equal(1, Scale("BottomMenu"));

        // the hint, in the first 2 s, cancels the clip: no Reco
        Log.Clear();
        Driver.Click("NormalCAPFather");
        Driver.Wait(1);
        // Tapping the hint shows its text, and 2.1 s later the capture has ended with nothing
        // sent.
        Driver.Click("ShowCAPTimeBtn/HintTextBtn");
        Assert.True(Driver.Find("ShowCAPTimeBtn/HintText").activeSelf);
        Driver.Wait(2.1f);
        Assert.False(Everyplay.IsRecording());
        Assert.Equal(0, Scale("ShowCAPTimeBtn"));
        Assert.Null(Pushed("Reco"));

        Driver.Click("NormalCAPFather");
        Driver.Wait(1);
        Assert.True(Everyplay.IsRecording());
        // Switching tab through BottomMenu also stops the capture.
        Driver.Click("BottomMenu/ScanFather");
        Assert.False(Everyplay.IsRecording());
    }

    [Fact]
    public void ScanCaptureFromTheCloseButtonLayout()
    {
        StartScanning();
        Driver.Scan("card", "k1001");
        // After a scan, ScanCAP appears within 3 s next to the close button. Starting from it
        // hides both, and after the full ten seconds the close button returns.
        Assert.True(Driver.WaitUntil(() => Scale("ScanCAP") == 1, 3));
        Assert.Equal(1, Scale("CloseFather"));

        Driver.Click("ScanCAP");
        Assert.True(Everyplay.IsRecording());
        Assert.Equal(1, Scale("ShowCAPTimeBtn"));
        Assert.Equal(0, Scale("ScanCAP"));
        Assert.Equal(0, Scale("CloseFather"));

        Driver.Wait(10);
        Assert.False(Everyplay.IsRecording());
        Assert.Empty(Pushed("Reco"));
        Assert.Equal(0, Scale("ShowCAPTimeBtn"));
        Assert.Equal(1, Scale("CloseFather"));
    }

    [Fact]
    public void SharePanelAndRecordButtonRecord()
    {
        Driver.LoadScene("CALMEZO");
        // Loading the scene starts a recording that ends by itself within 1.1 s.
        Assert.True(Everyplay.IsRecording());
        Driver.Wait(1.1f);
        Assert.False(Everyplay.IsRecording());

        // At 2.5 s the fill is about a quarter, so the full span is about ten seconds; when it
        // ends, RecordScreen is sent and the share canvas returns.
        Driver.Click("CAPBTN");
        Assert.False(Get<Canvas>("ShareCanvas").enabled);
        Assert.True(Driver.Find("CAPProgressCanvas").activeSelf);
        Assert.True(Everyplay.IsRecording());
        Driver.Wait(2.5f);
        Assert.InRange(Get<Image>("ProgressSlider").fillAmount, 0.2f, 0.3f);
        Driver.Wait(7.6f);
        Assert.Empty(Pushed("RecordScreen"));
        Assert.False(Driver.Find("CAPProgressCanvas").activeSelf);
        Assert.True(Get<Canvas>("ShareCanvas").enabled);

        Log.Clear();
        // Stopping early with ClickStopCAPBTN also sends RecordScreen.
        Driver.Click("CAPBTN");
        Driver.Wait(1);
        Driver.Click("ClickStopCAPBTN");
        Assert.False(Everyplay.IsRecording());
        Assert.Empty(Pushed("RecordScreen"));

        // RecordButton toggles recording, showing record1 and hiding ShareBtn while it runs.
        Driver.Click("RecordButton");
        Assert.True(Everyplay.IsRecording());
        Assert.Equal("record1", Sprite("RecordButton"));
        Assert.False(Driver.Find("ShareBtn").activeSelf);
        Driver.Click("RecordButton");
        Assert.False(Everyplay.IsRecording());
        Assert.Equal("record0", Sprite("RecordButton"));
        Assert.True(Driver.Find("ShareBtn").activeSelf);

        // it stops by itself; the next click starts again
        Driver.Click("RecordButton");
        Driver.Wait(10);
        Assert.False(Everyplay.IsRecording());
        Assert.Equal("record0", Sprite("RecordButton"));
        Driver.Click("RecordButton");
        Assert.True(Everyplay.IsRecording());
    }

    [Fact]
    public void MicrophoneRecordsWhileARecordingRuns()
    {
        Driver.LoadScene("CALMEZO");
        Text label = Get<Text>("MicphoneManager");
        // the panel's 1 s recording at start sets the microphone going; let that round end
        Assert.True(Driver.WaitUntil(() => label.text.StartsWith("录制完成"), 11));
        // One frame after the round ends, the label resets to time 0 and the microphone is off.
        Driver.Step();
        Assert.Equal("录制时间0", label.text);
        Assert.False(Microphone.IsRecording(null));

        // CAPBTN also starts the microphone, and the label counts seconds, showing 5 at 5.5 s.
        Driver.Click("CAPBTN");
        Driver.Wait(5.5f);
        Assert.True(Microphone.IsRecording(null));
        Assert.StartsWith("录制时间5", label.text);

        // When the round finishes, both the microphone and screen recording stop, while the
        // progress canvas is still active.
        Assert.True(Driver.WaitUntil(() => label.text.StartsWith("录制完成"), 5));
        Assert.False(Microphone.IsRecording(null));
        Assert.False(Everyplay.IsRecording());
        Assert.True(Driver.Find("CAPProgressCanvas").activeSelf);

        // Q keeps the clip as 16-bit samples at the manager's path
        Driver.Key("Q");
        // Two bytes per sample: for example, a clip of 44100 samples gives a file of 88200 bytes.
        Assert.Equal(2 * Get<AudioSource>("MicphoneManager").clip.samples, new FileInfo(Get<MicphoneManager>("MicphoneManager").path).Length);
    }
}
