/*
 * Shows a 10-second progress bar. InitData stores an onFinish callback, wires the stop button and
 * plays audio found under the first model. Update then fills the bar each frame, and either the
 * stop button or reaching 10 s calls the callback and closes this UI.
 */
using UnityEngine;
using UnityEngine.UI;
using CFramework;

public class ProgressBarControl : BaseUIControl {
	public delegate void onFinish();


	private Transform progressbar;
	private Transform stopbtn;
    
    private onFinish onfinish;

    private bool isRecording;
    private float time = 0;

	public override void InitData(object param){

        onfinish = param as onFinish;

        progressbar = transform.Find("ClickStopCAPBTN/ProgressSlider");
        stopbtn = transform.Find("ClickStopCAPBTN");

        stopbtn.GetComponent<Button>().onClick.AddListener(()=>{
            onfinish();
            Close();
        });

        // Update does nothing until this flag is set, so progressbar is always assigned before
        // Update reads it.
        isRecording = true;

        //播放语音
        GameObject modelRoot = GameObject.Find ("modelRoot");
        // Only the first child of modelRoot and its descendants are searched for an AudioSource.
        if (null != modelRoot && modelRoot.transform.childCount > 0) {

            
            AudioSource audioSource = modelRoot.transform.GetChild(0)
                .GetComponentInChildren<AudioSource>();

            if (null != audioSource)
            {
                audioSource.Play();
            }
			if(null == audioSource || null == audioSource.clip){
				Debug.Log( "music clip is null!!!");
			}else{
				Debug.Log( "music clip is not null!!!");
			}
        }
        
        
	}

	public override void UpdateData(object param){

	}
 
	void Update() {

        if (isRecording) {
            time += Time.deltaTime;
            // The fill is time divided by 10; for example, 2.5 s gives 0.25, and the bar is full
            // at 10 s.
            progressbar.GetComponent<Image>().fillAmount = time / 10;

            if (time >= 10) {
                onfinish();
                Close();
            }
        }
        
	}

}
