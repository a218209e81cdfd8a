/*
 * Shows a loading overlay while two video players are both in NOT_READY, ERROR or READY and
 * ContentManager allows it, then triggers the red-ball button. Every frame Update refreshes both
 * players' states. It either scales the panel up with its animation on or scales it to zero with
 * the animation off. After the overlay has shown, the first frame with hadRedBall set and no CAP
 * recording active starts ContentManager's waitShowRedButton coroutine and clears the flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour {
	//for Singleton
	public static LoadingPanel _instance;
	//LoadingPanel是否显示
	private bool showLoading = false;

	[HideInInspector]
	public GameObject loadingImage;
	//Boolean 判断是否可以显示红框
	[HideInInspector]
	public bool showRedBallCoroutine = false;

	//临时变量2
	bool loadingShown = false;
	// Use this for initialization
	void Awake () 
	{
		_instance = this;
		// Find only sees active objects, so LoadingImage must be active when this Awake runs;
		// Start then disables its animation.
		loadingImage = GameObject.Find ("LoadingPanel/LoadingImage");
	}
	void Start () 
	{
		//初始化隐藏
		gameObject.transform.localScale = Vector3.zero;
		//loading添加控制脚本且隐藏
		loadingImage.GetComponent<LoadControllerAnim> ().enabled = false;

	}
	// Update is called once per frame
	void Update () 
	{
		//判断视频媒体的状态
		MediaPlayerCtrl._instance.m_CurrentState = MediaPlayerCtrl._instance.GetCurrentState ();
		MediaPlayerCtrlCopy._instance.m_CurrentState = MediaPlayerCtrlCopy._instance.GetCurrentState ();
		//视频媒体未就绪、出错或者快要播放
		if (MediaPlayerCtrl._instance.m_CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY 
			|| MediaPlayerCtrl._instance.m_CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR 
			|| MediaPlayerCtrl._instance.m_CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY) 
		{
			//判断是否该显示LoadingPanel（正常CAP开始点击右下角录制按钮，扫描CAP一上墙）
			if(ContentManager._instance.canShowLoading)
			{
				//视频媒体背景图未就绪、出错或者快要播放
				if (MediaPlayerCtrlCopy._instance.m_CurrentState == MediaPlayerCtrlCopy.MEDIAPLAYER_STATE.NOT_READY 
				    || MediaPlayerCtrlCopy._instance.m_CurrentState == MediaPlayerCtrlCopy.MEDIAPLAYER_STATE.ERROR 
				    || MediaPlayerCtrlCopy._instance.m_CurrentState == MediaPlayerCtrlCopy.MEDIAPLAYER_STATE.READY) 
				{
					gameObject.transform.localScale = new Vector3 (2f, 2f, 1f);
					loadingImage.GetComponent<LoadControllerAnim>().enabled = true;
					// loadingShown records that loading was shown; the return skips the reward check
					// until loading ends.
					loadingShown = true;
					return;
				}else
				{
					gameObject.transform.localScale = Vector3.zero;
					loadingImage.GetComponent<LoadControllerAnim>().enabled = false;
				}
			}
			else
			{
				gameObject.transform.localScale = Vector3.zero;
				loadingImage.GetComponent<LoadControllerAnim>().enabled = false;
			}
		} else 
		{
			gameObject.transform.localScale = Vector3.zero;
			loadingImage.GetComponent<LoadControllerAnim>().enabled = false;
		}
		//是否显示红包
		if (loadingShown == true) 
		{
			if(ContentManager._instance.hadRedBall == true  && ScanCAP._instance.clickCAPBtn == false && NormalCAP._instance.clickCAPBtn == false)
			{
				// Started by name with 0.2 as its argument, which lets
				// StopCoroutine("waitShowRedButton") elsewhere cancel it.
				ContentManager._instance.StartCoroutine("waitShowRedButton",0.2f);
				showRedBallCoroutine = true;
				// Clearing loadingShown and hadRedBall keeps the coroutine from being started
				// again on the next frame.
				loadingShown =false;
				ContentManager._instance.hadRedBall = false;
			}
		}
	}
}
