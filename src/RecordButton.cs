/*
 * Toggles screen recording from one button and caps each recording at about ten seconds.
 * ClickRecordBtn starts or stops recording and swaps the button sprite. While recording, Update
 * advances a timer that drives a fill bar, shows the time-hint button for the first two seconds,
 * and stops recording by itself near the end. Stopping by either path clears the fill and shows
 * the share button again.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using CFramework;

public class RecordButton : MonoBehaviour
{
    public GameObject timeHintButton;
    public GameObject timeHint;
    public GameObject loadingImg;//加载进度条的图片
    public GameObject userBtn;//进入分享界面的btn
    private float timer;//计时器
    private bool startRec = false;//开始录制的标志
    /// <summary>
    /// Index 0 is the idle sprite and index 1 the recording sprite.
    /// </summary>
    public Sprite[] atlas;//演示用于替换录制按钮的图片
    private bool recordOn = false;

    void Awake ()
    {
    
    }


    //Update is called once per frame
    void Update ()
    {
        if (startRec) {
            timer += Time.deltaTime;

            // After two seconds, both hint objects are scaled to zero; nothing in this class
            // scales timeHint back to one.
            if (timer <= 2) {
                timeHintButton.transform.localScale = Vector3.one;
            } else {
                timeHintButton.transform.localScale = Vector3.zero;
                timeHint.transform.localScale = Vector3.zero;
            }

            loadingImg.GetComponent<Image> ().fillAmount = timer / 10;
            
            // Stops once the fill passes 0.98, that is, once timer exceeds 9.8 s, which is about
            // the 589th frame at 60 fps.
            if (timer / 10 > (1-0.02f)) {
                timer = 0;
                
                loadingImg.GetComponent<Image> ().fillAmount = 1;
                Everyplay.StopRecording();

                // recordOn is cleared as well, so the next click starts a new recording instead of
                // stopping one that has already ended.
                recordOn = false;
                GetComponent<Image> ().sprite = atlas [0];
                startRec = false;

                userBtn.SetActive (true);
                loadingImg.GetComponent<Image> ().fillAmount = 0;
            }
        }
    }

    public void ClickRecordBtn ()
    {
        // recordOn flips on each click: true starts recording and false stops it and resets the UI.
        recordOn = !recordOn;

        if (recordOn) {
            Everyplay.StartRecording ();
            //切换界面上红色球体变蓝色球体
            this.GetComponent<Image> ().sprite = atlas [1];
            //开始录制表示
            startRec = true;
            userBtn.SetActive (false);
        }else {
            timer = 0;
            this.GetComponent<Image> ().sprite = atlas [0];
            startRec = false;
            loadingImg.GetComponent<UnityEngine.UI.Image>().fillAmount=0;
            userBtn.SetActive(true);
            Everyplay.StopRecording();
        }
    }
}
