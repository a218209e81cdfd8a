/*
 * Controls a second video plane used for the LeaveCard display mode. LoadCopyPlane loads a URL
 * muted and scales the plane for one of four play types. ShowCopyPlane then closes cloud
 * recognition, reveals the root and unmutes. CloseBtn returns the whole screen to scanning by
 * resetting flags on several singletons and stopping both video planes, while HideCopyPlane resets
 * only the copy plane and its related flags.
 */
using UnityEngine;
using Vuforia;

public class LeaveCardManager : MonoBehaviour {

	public static LeaveCardManager _instance;
    public GameObject videoPlaneCopy;
	public Texture StopPlaceholderTexture;
	public Texture StartPlaceholderTexture;
    GameObject videoPlane;
	public GameObject leaveCardRoot;
	public bool isLeaveCard;
	public ShowVideoWay showVideoWay;

	void Awake()
	{
		_instance = this;
		// The copy player is muted from startup so it stays silent until ShowCopyPlane raises the
		// volume.
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().SetVolume(0f);
	}

	// Use this for initialization
	void Start () 
    {
        // Found by path in Start, so CloseBtn needs Start to have run and that object to exist.
        videoPlane = GameObject.Find("CloudRecoTarget/VideoPlane");
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// The scale depends on playType. For example, second with imageRatio 0.5 and videoRatio 2
    /// gives (5, 1, 2.5), first with videoRatio 2 gives (1, 1, 0.5), and thrid with imageRatio 0.5
    /// gives (1, 1, 0.2). A ratio of 0 gives an infinite float scale, not an exception. Any other
    /// play type keeps the previous scale.
    /// </summary>
    public void LoadCopyPlane(VideoPlayType playType,string url,float imageRatio,float videoRatio)
    {
		videoPlaneCopy.GetComponent<MeshRenderer>().material.mainTexture = StartPlaceholderTexture;
        videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().Load(url);
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().SetVolume(0);
        switch(playType)
        {
            case VideoPlayType.first:
                videoPlaneCopy.transform.localScale = new Vector3(1f,1f,1/videoRatio);
                break;
            case VideoPlayType.second:
                videoPlaneCopy.transform.localScale = new Vector3(imageRatio * 10,1f,imageRatio/videoRatio * 10);
                break;
            case VideoPlayType.thrid:
                videoPlaneCopy.transform.localScale = new Vector3(1f,1f,0.1f/imageRatio);
                break;
            case VideoPlayType.fourth:
                videoPlaneCopy.transform.localScale = new Vector3(imageRatio * 10,1f,1f);
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Sets showVideoWay to LeaveCard, which RedBallButton.Click reads to choose the login state.
	/// It then reveals the plane by restoring the root's scale, unmuting the player and enabling
	/// the renderer.
	/// </summary>
	public void ShowCopyPlane()
	{
		showVideoWay = ShowVideoWay.LeaveCard;
		CFramework.CSingleton<YXFunction>.Instance().CloseCloudReco();
		leaveCardRoot.transform.localScale = Vector3.one;
		isLeaveCard = true;
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().SetVolume(1);
		videoPlaneCopy.GetComponent<MeshRenderer>().enabled = true;
	}

    /// <summary>
    /// Restores the bottom menu and the UI, stops Everyplay recording, and re-enables the image
    /// target and cloud recognition. It then clears the leave-card and ContentManager flags, hides
    /// the red ball and the login panel, and unloads, stops and hides both video planes.
    /// </summary>
    public void CloseBtn()
	{		
		ContentManager._instance.detectedImage = false;
		BottomMenu._instance.ShowBottomMenu();
		UIManager._instance.ForCloseBtn();
		Everyplay.StopRecording();
		ShowCAPTimeBtn._instance.ResetCAPTimeBtn();
		GameObject.Find ("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = true;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = true;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = true;
		GameObject.Find("Canvas/ShowCAPTimeBtn").transform.localScale = Vector3.zero;
        NormalCAP._instance.ShowBtnInNormalCAPForCloseBtn();
        LogIn._instance.logInVideoState = LogInVideoState.Other;
		Debug.Log("iiiii    closeweb   now51111111888");
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		Debug.Log("iiiii    closeweb   now52222888");
		leaveCardRoot.transform.localScale = Vector3.zero;
		isLeaveCard = false;
        showVideoWay = ShowVideoWay.Other;
		Debug.Log("iiiii    closeweb   now4444");
		// StopCoroutine by name only stops a coroutine that ContentManager started under that
		// string name, so the flag is cleared by hand as well.
		if(LoadingPanel._instance.showRedBallCoroutine)
		{
			ContentManager._instance.StopCoroutine("waitShowRedButton");
			LoadingPanel._instance.showRedBallCoroutine = false;
		}
		Debug.Log("iiiii    closeweb   now555");
		ContentManager._instance.canShowLoading = false;
		ContentManager._instance.videoPlaying = false;
		ContentManager._instance.hadRedBall = false;
		RedBallButton._instance.showButton(false);
		LogIn._instance.HideLogIn();
		videoPlane.GetComponent<MediaPlayerCtrl>().Load(null);
		videoPlane.GetComponent<MediaPlayerCtrl>().Stop();
		videoPlane.GetComponent<MeshRenderer>().material.mainTexture = StopPlaceholderTexture;
		videoPlane.transform.localScale = Vector3.zero;
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().SetVolume(0);
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().Load(null);
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().Stop();
		videoPlaneCopy.GetComponent<MeshRenderer>().material.mainTexture = StopPlaceholderTexture;
		videoPlaneCopy.GetComponent<MeshRenderer>().enabled = false;
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		Debug.Log("iiiii    closeweb   now6666");
	}

	/// <summary>
	/// Unlike CloseBtn, this closes cloud recognition instead of re-enabling it. It leaves
	/// showVideoWay, the main video plane and the other UI untouched.
	/// </summary>
	public void HideCopyPlane()
	{
		CFramework.CSingleton<YXFunction>.Instance().CloseCloudReco();
		leaveCardRoot.transform.localScale = Vector3.zero;
		isLeaveCard = false;

		if(LoadingPanel._instance.showRedBallCoroutine)
		{
			ContentManager._instance.StopCoroutine("waitShowRedButton");
			LoadingPanel._instance.showRedBallCoroutine = false;
		}		
		RedBallButton._instance.showButton(false);
		ContentManager._instance.canShowLoading = false;
		ContentManager._instance.videoPlaying = false;
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().SetVolume(0);
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().Load(null);
		videoPlaneCopy.GetComponent<MediaPlayerCtrlCopy>().Stop();
		videoPlaneCopy.GetComponent<MeshRenderer>().material.mainTexture = StopPlaceholderTexture;
		videoPlaneCopy.GetComponent<MeshRenderer>().enabled = false;
	}

}
