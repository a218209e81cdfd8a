/*
 * Records up to about ten seconds of microphone audio while an Everyplay capture runs, and plays
 * it through the attached AudioSource. Update starts the StartRecord coroutine when
 * EveryplayManager raises startREC and shows the elapsed time. After 9.8 seconds it stops the
 * microphone and raises endREC. GetClipData turns the clip into 16-bit bytes.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MicphoneManager : MonoBehaviour
{
    public AudioSource _audio;

    public AudioClip tempAudio;

    public static MicphoneManager _instance;

    /// <summary>
    /// True while a recording session is being timed; it keeps Update from starting a second
    /// StartRecord coroutine.
    /// </summary>
    public bool fortest;

    private string[] ms;

    public Text text;

    private int deviceCount;

    private string printInfo = string.Empty;

    /// <summary>
    /// Sample rate in Hz, parsed each time a recording starts.
    /// </summary>
    private string sFrequency = "10000";

    public bool overWhile;

    public float timer;

    public string path;

    void Awake()
    {
        _audio = gameObject.GetComponent<AudioSource>();
        _instance = this;
    }

    void Start()
    {
        ms = Microphone.devices;
        deviceCount = ms.Length;
        if (deviceCount == 0)
        {
            print("no microphone found");
        }
    }

    /// <summary>
    /// Microphone.Start is called with the default device, no looping and a ten-second buffer at
    /// 10000 Hz. The loop yields one frame at a time until the first sample arrives, then plays the
    /// live clip.
    /// </summary>
    public IEnumerator StartRecord()
    {
        //1先停录制
        //2关音乐循环
        _audio.Stop();
        _audio.loop = false;
        //3开始录制，建立新的Audio资源
        _audio.clip = Microphone.Start(null, false, 10, int.Parse(sFrequency));
        // Waits a frame at a time until the first sample arrives, so the frame goes on meanwhile.
        while (Microphone.GetPosition(null) <= 0)
        {
            print("222222走这个循环");
            yield return null;
        };//让子程序徘徊在这里防止卡住 
        // Set once the first sample has arrived.
        overWhile = true;
        //3播放录制的内容
        _audio.Play();
        print("xxxxxxStartRecord");
    }

    void Update()
    {
        if (Microphone.IsRecording(null) == false && EveryplayManager._instance.startREC == true && fortest == false)
        {
            fortest = true;
            StartCoroutine(StartRecord());
            timer = 0;
        }

        if (fortest == true)
        {
            timer += Time.deltaTime;
            text.text = "录制时间" + timer.ToString();
        }
        else
        {
            text.text = "录制时间" + 0;
        }


        // The 9.8-second limit falls just inside the ten-second clip given to Microphone.Start.
        // After the stop, endREC tells EveryplayManager the audio is done.
        if (timer >= 9.8f && fortest == true)
        {
            StopRecord();
            fortest = false;
            print("声音录制时间到了");
            EveryplayManager._instance.endREC = true;
            text.text = "录制完成" + timer.ToString();
            timer = 0;
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            print("Input.GetKeyDown(KeyCode.Q)");
            PrintRecord();
        }
    }

    /// <summary>
    /// Does nothing when no recording is running, so a second call has no further effect.
    /// </summary>
    public void StopRecord()
    {
        if (!Microphone.IsRecording(null))
        {
            return;
        }

        print("xxxxxxStopRecord");

        Microphone.End(null);
        _audio.Stop();
    }

    /// <summary>
    /// Debug aid on the Q key: logs the byte length and play time of the last clip, but only when
    /// not recording.
    /// </summary>
    void PrintRecord()
    {
        if (Microphone.IsRecording(null))
        {
            return;
        }

        byte[] data = GetClipData();
        if (data == null)
        {
            return;
        }
        string info = "total length:" + data.Length + " time:" + _audio.time;
        print(info);
    }

    void PlayRecord()
    {

        if (Microphone.IsRecording(null))
        {
            return;
        }

        if (_audio.clip == null)
        {
            return;
        }

        _audio.mute = false;
        _audio.loop = false;
        _audio.Play();
    }


    /// <summary>
    /// Scales each float sample by 32767 and truncates it to a signed 16-bit value; for example,
    /// 0.5 gives 16383. Each value is stored as two bytes in the platform's byte order, so a clip
    /// of 100000 samples gives 200000 bytes.
    /// </summary>
    public byte[] GetClipData()
    {
        if (_audio.clip == null)
        {
            Debug.Log("GetClipData _audio.clip is null");
            return null;
        }

        float[] samples = new float[_audio.clip.samples];

        _audio.clip.GetData(samples, 0);

        byte[] intData = new byte[samples.Length * 2];

        int rescaleFactor = 32767; //to convert float to Int16

        for (int i = 0; i < samples.Length; i++)
        {
            short sample = (short)(samples[i] * rescaleFactor);
            byte[] sampleBytes = System.BitConverter.GetBytes(sample);

            intData[i * 2] = sampleBytes[0];
            intData[i * 2 + 1] = sampleBytes[1];
        }

        // The converted audio is kept at path, when one is set.
        if (!string.IsNullOrEmpty(path))
        {
            // This write happens before the emptiness check below, so an empty clip writes an
            // empty file and then returns null.
            File.WriteAllBytes(path, intData);
        }

        if (intData == null || intData.Length <= 0)
        {
            Debug.Log("GetClipData intData is null");
            return null;
        }
        return intData;
    }
}
