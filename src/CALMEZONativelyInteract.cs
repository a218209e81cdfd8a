using System.Runtime.InteropServices;
using CFramework;

using UnityEngine;
using System.Collections;

public class SecretModel
{
	public string type;
	public string secret;
}

public class CALMEZONativelyInteract : CSingleton<CALMEZONativelyInteract>
{

	#region	API

	[DllImport ("__Internal")]
	private static extern string GetParameter ();

	[DllImport ("__Internal")]
	private static extern void OpenWeb (string response);

	[DllImport ("__Internal")]
	private static extern void StopUnity (int page);

	[DllImport ("__Internal")]
	private static extern string NGetLonLat ();

	[DllImport ("__Internal")]
	private static extern int NIsLogIn ();

	#endregion

	private CALMEZONativelyInteract ()
	{
	}

	public Hashtable GetCommonParam ()
	{
		string result = string.Empty;

		#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        result = currentActivity.Call<string>("GetParameter");
		#elif UNITY_IOS
			result = GetParameter ();
		#endif

        Debug.Log ("YX_LOG_GetCommonParam : " + result);

        return (Hashtable)JSON.JsonDecode (result);
	}

	public void ShowH5 (string response)
	{
		#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("OpenWeb",response);
		#elif UNITY_IOS
			OpenWeb (response);
		#endif
	}

	public void CloseUnity (int page = 0)
	{
		Debug.Log ("YX_MJ_CloseUnity" + page);



		#if UNITY_ANDROID
			LogIn._instance.HideLogIn ();//在入口为登录界面的时候，需要先关掉登录 UI，否则返回会引起 crash
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("StopUnity",page);

		#elif UNITY_IOS
			StopUnity (page);
		#endif
	}

	// / <summary>
	// / Gets the lon lat.
	// / @desc: 获取地理位置经纬度
	// / @params:
	// / @return: string (xxx,xxx)
	// / </summary>
	public string GetLonLat ()
	{

		string result = "116.4762,39.98814";
		#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        result = currentActivity.Call<string>("NGetLonLat");
		#elif UNITY_IOS
			result = NGetLonLat ();
		#endif

		return result;
	}

	// / <summary>
	// / Ises the log in.
	// / </summary>
	// / @desc 是否登录
	// / @params:
	// / @return: 1：登录 0： 未登录
	public int IsLogIn ()
	{

		int result = 0;
		#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        result = currentActivity.Call<int>("NIsLogIn");
		#elif UNITY_IOS
			result = NIsLogIn ();
		#endif

		return result;
	}

	public void PushAV (string json)
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("PushAV",json);
	}

	public void GetAndroidKeyboard (string text)
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("GetAndroidKeyboard",text);
	}

	public void PostProcdutResultCode (int code)
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("PostProcdutResultCode",code);
	}
}
