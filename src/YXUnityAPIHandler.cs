/*
 * Handles the native start and close-web messages as a mono singleton. StartUnity(1) reopens cloud
 * recognition and the camera, restores the bottom menu if the hint was already clicked, and
 * toggles the hint panel. CloseWeb restores the mode recorded in LogIn.logInVideoState: the
 * Sticking and LeaveCard states disable the image target and recognition and show the copy plane,
 * while Other calls CloseFatherBtnClick. The state is then reset to Other.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class YXUnityAPIHandler:CFramework.CMonoSingleton<YXUnityAPIHandler> 
{
	#region process NStartUnity(string sceneNum with 1 or 2)
	public CloudRecoBehaviour cloudRecoBehaviourScript;

	public void StartUnity(int num)
	{
		// Any num other than 1 does nothing.
		if(num == 1) // CALMEZO
		{				
			CFramework.CSingleton<YXFunction>.Instance().OpenCloudReco();
			// The bottom menu comes back only after the hint panel has been clicked.
			if(HintPanel._instance.hadClick)
			{
				BottomMenu._instance.ShowBottomMenu();
			}
			CFramework.CSingleton<YXFunction>.Instance().OpenCameraDevice();
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
			HintPanel._instance.ShowOrHideHintPanel();
		}
	}

	#endregion
	#region process NCloseWeb
	public void CloseWeb()
	{
		ContentManager._instance.videoPlaying = false;
		ContentManager._instance.detectedImage = false;

		// The two Sticking states run the same steps, and so do the two LeaveCard states apart
		// from logging. The Sticking states also clear CloudRecoEnabled on the assigned reference,
		// while the LeaveCard states call CloseCloudReco instead.
		switch(LogIn._instance.logInVideoState)
		{
			case LogInVideoState.LogInSticking:
				LeaveCardManager._instance.showVideoWay = ShowVideoWay.Sticking;						
				GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
				GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
				GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
				cloudRecoBehaviourScript.CloudRecoEnabled = false;							
				// ShowCopyPlane sets showVideoWay to LeaveCard itself, so after this branch the
				// mode reads LeaveCard, not Sticking.
				LeaveCardManager._instance.ShowCopyPlane();
				ServerPostManager._instance.scanProgress = ScanProgress.ScanSucessful;
				Debug.Log("iiiii now LogInVideoState.LogInSticking");
				break;
		    case LogInVideoState.DontLogInSticking:
				LeaveCardManager._instance.showVideoWay = ShowVideoWay.Sticking;
				GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
				GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
				GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
				cloudRecoBehaviourScript.CloudRecoEnabled = false;							
				LeaveCardManager._instance.ShowCopyPlane();
				ServerPostManager._instance.scanProgress = ScanProgress.ScanSucessful;
				Debug.Log("iiiiiii now LogInVideoState.DontLogInSticking");
		        break;
			case LogInVideoState.LogInLeaveCard:
					LeaveCardManager._instance.showVideoWay = ShowVideoWay.LeaveCard;
					ServerPostManager._instance.scanProgress = ScanProgress.ScanSucessful;
					CFramework.CSingleton<YXFunction>.Instance().CloseCloudReco();
					GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
					GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
					GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
					LeaveCardManager._instance.ShowCopyPlane();
					Debug.Log("iiiiii now LogInVideoState.LogInLeaveCard");
					break;
			case LogInVideoState.DontLogInLeaveCard:
				LeaveCardManager._instance.showVideoWay = ShowVideoWay.LeaveCard;
				ServerPostManager._instance.scanProgress = ScanProgress.ScanSucessful;
				CFramework.CSingleton<YXFunction>.Instance().CloseCloudReco();
				GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
				GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
				GameObject.Find ("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
				LeaveCardManager._instance.ShowCopyPlane();
					break;
			case LogInVideoState.Other:
				Debug.Log("iiii  scaning is h5 h5 h5");

				Debug.Log("iiiii    closeweb   now0000");
				UIManager._instance.CloseFatherBtnClick(ShowVideoWay.Sticking);
				Debug.Log("iiiii    closeweb   now1111");
					break;
			default:
					break;
		} 
		Debug.Log("iiiii    closeweb   now222");
		// Reset after the switch so that a later CloseWeb without a new red ball click takes the
		// Other branch.
		LogIn._instance.logInVideoState = LogInVideoState.Other;
		CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance ().isShowH5 = false;
		ContentManager._instance.canShowLoading = false;
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		Debug.Log("iiiii    closeweb   now3333");
	}

	/// <summary>
	/// Makes the same call as the Other branch of CloseWeb, without resetting the flags or the
	/// focus mode.
	/// </summary>
	public void ResetScene()
	{
		UIManager._instance.CloseFatherBtnClick(ShowVideoWay.Sticking);
	} 

	#endregion
}
