/*
 * On click, pauses cloud recognition and branches on the native login result. A logged-in user
 * gets the stored HongBaoJson passed to ShowH5, and a logged-out user sees the login panel. In
 * both cases LogIn.logInVideoState records whether the current mode is Sticking or LeaveCard, and
 * YXUnityAPIHandler.CloseWeb later reads it to restore that mode.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuforia;

public class RedBallButton : MonoBehaviour
{
	public static RedBallButton _instance;

	public Button RButton;

	[HideInInspector]
	public string HongBaoJson;

	/// <summary>
	/// Holds -1 until the first click. Only the results 1 and 0 are handled, so any other value
	/// leaves recognition disabled with no panel shown.
	/// </summary>
	int hadLogIn = -1;
	private void Awake()
	{		
		_instance = this;
	}

	private void Start()
	{
		// Subscribes to the HongBaoJson notification so that the payload is stored before a click
		// sends it.
		GetComponent<Observer>().AddEventHandler("HongBaoJson",new INotificationCenter.Event_Handler(ChangeHongBaoJson));
	}

	void ChangeHongBaoJson(object hongBaoJson)
	{
		Debug.Log ("YX_LOG_ChangeHongBaoJson :" + hongBaoJson);
		HongBaoJson = hongBaoJson.ToString();
	}
		
	public void Click()
	{
		
		GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;

		hadLogIn = CFramework.CSingleton<CALMEZONativelyInteract>.Instance().IsLogIn();
		print("iiiiiii  hadLogIn: " + hadLogIn);
		if(hadLogIn == 1)
		{
			if(LeaveCardManager._instance.showVideoWay == ShowVideoWay.Sticking)
			{
				print("iiiiihadLogIn == 1    Sticking ");
				LogIn._instance.logInVideoState = LogInVideoState.LogInSticking;
				showButton(false);
			}

			if(LeaveCardManager._instance.showVideoWay == ShowVideoWay.LeaveCard)
			{
				print("iiiiihadLogIn == 1    LeaveCard ");
				LogIn._instance.logInVideoState = LogInVideoState.LogInLeaveCard;
				showButton(false);
			}

			CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(HongBaoJson);				
		}
			else if(hadLogIn == 0)
		{
			if(LeaveCardManager._instance.showVideoWay == ShowVideoWay.Sticking)
			{
				print("iiiiihadLogIn == 0    Sticking ");
				LogIn._instance.logInVideoState = LogInVideoState.DontLogInSticking;
			}

			if(LeaveCardManager._instance.showVideoWay == ShowVideoWay.LeaveCard)
			{
				print("iiiiihadLogIn == 0    LeaveCard ");
				LogIn._instance.logInVideoState = LogInVideoState.DontLogInLeaveCard;
			}
			LogIn._instance.ShowLogIn();
		}
	}

	/// <summary>
	/// Hiding scales the button to zero and blocks clicks.
	/// </summary>
	public void showButton(bool show)
	{
		if(show)
		{
			RButton.transform.localScale = Vector3.one;
			RButton.interactable = true;
		}
		else
		{
			RButton.transform.localScale = Vector3.zero;
			RButton.interactable = false;
		}
	}
}
