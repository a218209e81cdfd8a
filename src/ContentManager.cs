using System.Collections;
using UnityEngine;
using Vuforia;
using CFramework;

/// <summary>
/// The scan: for a target found by cloud recognition it asks the server for the product, plays its
/// video on the card, preloads the detached copy and, when the card is lost, goes on with the copy.
/// </summary>
public class ContentManager : MonoBehaviour, ICloudRecoEventHandler, ITrackableEventHandler
{
	public static ContentManager _instance;

	//目标正在被跟踪
	[HideInInspector]
	public bool detectedImage;
	[HideInInspector]
	public bool isVideo;
	//视频在卡片上播放
	[HideInInspector]
	public bool videoPlaying;
	[HideInInspector]
	public bool canShowLoading;
	//有红包，等 LoadingPanel 开始 waitShowRedButton
	[HideInInspector]
	public bool hadRedBall;

	GameObject videoPlane;

	CALMEZOProductModel product;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		videoPlane = GameObject.Find("CloudRecoTarget/VideoPlane");
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().RegisterEventHandler(this);
		GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().RegisterTrackableEventHandler(this);
	}

	public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
	{
		Debug.Log("YX_LOG_OnNewSearchResult : " + targetSearchResult.TargetName);
		// Cloud recognition only finds the card: the scene's image target tracks it from here on.
		TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder.EnableTracking(targetSearchResult, GameObject.Find("CloudRecoTarget"));
		CSingleton<YXNet>.Instance().GetInfoData(targetSearchResult.MetaData, PlayerPrefs.GetString("SecretKey"), (CALMEZOProductModel model) =>
		{
			if (model.result == 1)
			{
				PlayProduct(model);
			}
			else
			{
				Debug.Log("YX_LOG_Product : " + model.message);
			}
		});
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if (newStatus != TrackableBehaviour.Status.NOT_FOUND)
		{
			detectedImage = true;
			return;
		}
		detectedImage = false;
		// The card left the camera while its video plays: the copy plane goes on with it.
		if (previousStatus != TrackableBehaviour.Status.NOT_FOUND && videoPlaying && LeaveCardManager._instance.showVideoWay == ShowVideoWay.Sticking)
		{
			videoPlaying = false;
			videoPlane.GetComponent<MediaPlayerCtrl>().Stop();
			videoPlane.transform.localScale = Vector3.zero;
			LeaveCardManager._instance.ShowCopyPlane();
		}
	}

	/// <summary>
	/// Product type 1..4 is VideoPlayType first..fourth. The card plane takes the copy plane's shape
	/// at a tenth of its size (the card is 1 unit wide, a plane 10).
	/// </summary>
	void PlayProduct(CALMEZOProductModel model)
	{
		product = model;
		LeaveCardManager._instance.LoadCopyPlane((VideoPlayType)(model.type - 1), model.url, model.AspectRatio, model.VAspectRatio);
		LeaveCardManager._instance.showVideoWay = ShowVideoWay.Sticking;
		videoPlane.transform.localScale = LeaveCardManager._instance.videoPlaneCopy.transform.localScale * 0.1f;
		videoPlane.GetComponent<MeshRenderer>().material.mainTexture = LeaveCardManager._instance.StartPlaceholderTexture;
		videoPlane.GetComponent<MediaPlayerCtrl>().Load(model.url);
		// Searching stops while the product shows; LeaveCardManager.CloseBtn turns it back on.
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
		detectedImage = true;
		isVideo = true;
		videoPlaying = true;
		canShowLoading = true;
		ServerPostManager._instance.scanProgress = ScanProgress.ScanSucessful;
		if (model.hongbao != null)
		{
			hadRedBall = true;
			Hashtable hongBaoJson = new Hashtable();
			hongBaoJson.Add("hongbao", model.hongbao);
			NotificationCenter.DefaultCenter().PostNotification(this, "HongBaoJson", JSON.JsonEncode(hongBaoJson));
		}
	}

	/// <summary>
	/// Started by LoadingPanel once the video has loaded; shows the red ball after t and the
	/// hongbao's delay_time seconds.
	/// </summary>
	public IEnumerator waitShowRedButton(float t)
	{
		yield return new WaitForSeconds(t + product.delay_time);
		RedBallButton._instance.showButton(true);
	}

	/// <summary>
	/// Stops and hides the card video and clears the flags.
	/// </summary>
	public void CloseAll()
	{
		StopCoroutine("waitShowRedButton");
		videoPlane.GetComponent<MediaPlayerCtrl>().Stop();
		videoPlane.transform.localScale = Vector3.zero;
		detectedImage = false;
		isVideo = false;
		videoPlaying = false;
		canShowLoading = false;
		hadRedBall = false;
	}
}
