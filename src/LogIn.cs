/*
 * A login prompt shown and hidden by scale, with confirm and cancel buttons found by path under
 * LogIn. Confirm closes cloud recognition and hides the prompt. In the Sticking and LeaveCard
 * video modes it then asks the native side whether the user is logged in, stores the answer in
 * logInVideoState and opens the H5 page with the red-ball JSON. Cancel hides the prompt and closes
 * recognition.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogIn : MonoBehaviour {
	public static LogIn _instance;
	private Button confirmBtn;
	private Button cancelBtn;

	/// <summary>
	/// Stays Other until a confirm gets a result of 0 or 1 in one of the two handled modes.
	/// </summary>
	public LogInVideoState logInVideoState = LogInVideoState.Other;
	void Awake()
	{
		HideLogIn ();
		_instance = this;
		confirmBtn = GameObject.Find ("LogIn/ConfirmBtn").GetComponent<Button> ();
		cancelBtn = GameObject.Find ("LogIn/CancelBtn").GetComponent<Button> ();

	}
	void Start()
	{
		confirmBtn.onClick.AddListener(() => { ConfirmBtnClick();});
		cancelBtn.onClick.AddListener(() => { CancelBtnClick();});
	}
	public void ShowLogIn()
	{
		transform.localScale = Vector3.one;
	}
	public void HideLogIn()
	{
		transform.localScale = Vector3.zero;
	}
	public void ConfirmBtnClick()
	{
		CFramework.CSingleton<YXFunction> .Instance().CloseCloudReco();
		
		HideLogIn ();

		//边看边赚 滑动到顶部之前显示video
		if (LeaveCardManager._instance.showVideoWay == ShowVideoWay.Sticking) 
		{
			// Results 1 and 0 set different states but open the same H5 page; any other result
			// changes nothing. For example, 1 in Sticking mode gives LogInSticking.
			int result = CFramework.CSingleton<CALMEZONativelyInteract>.Instance().IsLogIn();
			
			if(result == 1)
			{
				logInVideoState = LogInVideoState.LogInSticking;
				print("iiiiiLogInSticking");
				CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(RedBallButton._instance.HongBaoJson);
			}
			if(result == 0)
			{
				logInVideoState = LogInVideoState.DontLogInSticking;
				print("iiiiiDontLogInSticking");
				CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(RedBallButton._instance.HongBaoJson);
			}
		}
		//广告外卡 滑动到顶部之前显示video
		if (LeaveCardManager._instance.showVideoWay == ShowVideoWay.LeaveCard) 
		{
			
			int result = CFramework.CSingleton<CALMEZONativelyInteract>.Instance().IsLogIn();
			
			if(result == 1)
			{
				logInVideoState = LogInVideoState.LogInLeaveCard;
				print("iiiiiLogInLeaveCard");
				CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(RedBallButton._instance.HongBaoJson);
			}
			if(result == 0)
			{
				logInVideoState = LogInVideoState.DontLogInLeaveCard;
				print("iiiiiDontLogInLeaveCard");
				CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(RedBallButton._instance.HongBaoJson);
			}
		}
	}
	public void CancelBtnClick()
	{
		HideLogIn ();
		CFramework.CSingleton<YXFunction> .Instance().CloseCloudReco();
		print("iiiii  click cancel:" + logInVideoState);
	}
}
