/*
 * Records the screen through Everyplay for a fixed time. Clicking the attached button hides the
 * root canvas, shows the progress panel and starts a recording. Update then fills the progress
 * image over 10 seconds. Stopping, by the timer or by the debug button, hides the panel, shows the
 * root canvas again, clears the fill, stops the recording and sends a "RecordScreen" message to
 * native code. Start also begins a recording that a coroutine stops one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CAPBTN : MonoBehaviour
{
    public static CAPBTN _instance;
    [HideInInspector]
    public bool isStartCAP;
    //  录制进度条面板  
    public GameObject capProgressCanvas;
    // 手动点击结束录制按钮 用于测试
    public GameObject clickStopCAPBTN;
    // 录制时间进度条
    public GameObject progressSlider;
    // 计时器
    private float timer = 0.0f;

    private void Awake()
    {
        _instance = this;
        // 开始录制按钮
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // 关闭分享界面面板
            transform.root.gameObject.GetComponent<Canvas>().enabled = false;
            // 设录制标志为true
            isStartCAP = true;
            // 打开进度条面板
            capProgressCanvas.SetActive(true);
            // 开始录制
            Everyplay.StartRecording();
        });
        // 点击结束录制按钮 用于debug
        clickStopCAPBTN.GetComponent<Button>().onClick.AddListener(delegate {
            OnClickStopCAPBTN();
        });
    }

    private void Start()
    {
        Everyplay.StartRecording();
        StartCoroutine(StopCAPForFirst());
    }

    // 第一次进游戏会录制一段视频 在此短暂录制后立即停止 使第一次录制的视频终止
    IEnumerator StopCAPForFirst()
    {
        yield return new WaitForSeconds(1f);
        Everyplay.StopRecording();
    }
    private void Update()
    {
        // 录制开始累积时间 并控制进度条显示
        if (isStartCAP)
        {
            timer += Time.deltaTime;
            // The fill is the elapsed share of 10 seconds: after 2.5 s it is 0.25, and just before
            // the stop it reaches 1.
            progressSlider.GetComponent<Image>().fillAmount = timer / 10f;
            // 录制时间到了就调录制停止接口
            if (timer > 10f)
            {
                // This runs once per recording, because OnClickStopCAPBTN clears isStartCAP and
                // resets the timer to 0.
                OnClickStopCAPBTN();
            }
        }
        
    }

    // 点结束录制按钮  相应操作 点录制按钮的
    public void OnClickStopCAPBTN() {
        // 类似变量重置
        isStartCAP = false;
        timer = 0f;
        // 关闭进度条面板
        capProgressCanvas.SetActive(false);
        //  打开分享面板
        transform.root.gameObject.GetComponent<Canvas>().enabled = true;
        ResetProgress();
        Everyplay.StopRecording();
        SendToAndroid();
    }
    public void ResetProgress()
    {
        // Only the reset checks for a missing Image; Update reads it without this check.
        if (progressSlider.GetComponent<Image>() != null)
        {
            progressSlider.GetComponent<Image>().fillAmount = 0f;
        }
    }

    public void SendToAndroid() {
        Dictionary<string, string> data = new Dictionary<string, string>();
        
        // The dictionary stays empty, so the native side gets only the "RecordScreen" message
        // name.
        CFramework.Singleton<NativeManager>.Instance().SendMessageToNative("RecordScreen", data);
    }
}
