/*
 * Runs a 10 second countdown ring for a recording started by ScanCAP or NormalCAP, whose
 * clickCAPBtn flags keep it going. While either flag is set, Update advances timer and drains the
 * fill image. The timeout or a tap on this button stops Everyplay recording, clears both flags,
 * hides the button, restores the close buttons, cancels the red-ball coroutine and button, and
 * sends a Reco message to the native side. A hint tap in the first 2 seconds clears the flags at
 * once and finishes the reset 2 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ShowCAPTimeBtn : MonoBehaviour {
	public static ShowCAPTimeBtn _instance;
	public GameObject fillImage;
	public GameObject hintTextBtn;
	public GameObject hintText;
	[HideInInspector]
	public float timer;
	private string androidPath;
	private float totalTime = 10;
	void Awake () 
	{
		_instance = this;
		gameObject.GetComponent<Button> ().onClick.AddListener(() => { OnClickShowCAPTimeBtn();});
		hintTextBtn.GetComponent<Button> ().onClick.AddListener (() => { OnClickHintTextBtn();});
		androidPath = Application.temporaryCachePath + "/sessions";
	}
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ScanCAP._instance.clickCAPBtn == true || NormalCAP._instance.clickCAPBtn == true) 
		{
			timer += Time.deltaTime;
			// Example: timer 2.5 gives 1 - 2.5/10 = 0.75 of the ring left.
			fillImage.GetComponent<Image>().fillAmount = 1 - timer / totalTime;
			if(timer < 2)
			{
				hintTextBtn.SetActive(true);
			}
			else
			{
				hintTextBtn.SetActive(false);
			}
			// Ends at 9.95 s. fillAmount is set to 0 and then to 1 in the same frame, so the ring
			// is full the next time the button appears.
			if(timer >= totalTime - 0.05f)
			{
				fillImage.GetComponent<Image>().fillAmount = 0;
				timer = 0;
				// Clearing both flags keeps Update from re-entering this block, so the stop
				// sequence runs once per recording.
				ScanCAP._instance.clickCAPBtn = false;
				NormalCAP._instance.clickCAPBtn = false;
				Everyplay.StopRecording ();
				fillImage.GetComponent<Image>().fillAmount = 1;
				gameObject.transform.localScale = Vector3.zero;
				UIManager._instance.closeBtn.transform.localScale = Vector3.one;
				UIManager._instance.closeFather.transform.localScale = Vector3.one;
				if(LoadingPanel._instance.showRedBallCoroutine)
				{
					ContentManager._instance.StopCoroutine("waitShowRedButton");
					LoadingPanel._instance.showRedBallCoroutine = false;
				}
				RedBallButton._instance.showButton(false);
				
				// Sends an object with name Reco and an empty body, encoded by JSON.JsonEncode, to
				// PushAV.
				Hashtable noteJson = new Hashtable();
				noteJson.Add ("name", "Reco");
				Hashtable parms = new Hashtable ();
				noteJson.Add ("body", parms);
				string jsonString = JSON.JsonEncode (noteJson);
				CFramework.CSingleton<CALMEZONativelyInteract>.Instance ().PushAV (jsonString);
			}
		}
	}
	public void OnClickShowCAPTimeBtn()
	{
		timer = 0;
		ScanCAP._instance.clickCAPBtn = false;
		NormalCAP._instance.clickCAPBtn = false;
		
		Everyplay.StopRecording();
		fillImage.GetComponent<Image>().fillAmount = 1;
		transform.localScale = Vector3.zero;
		
		UIManager._instance.closeBtn.transform.localScale = Vector3.one;
		UIManager._instance.closeFather.transform.localScale = Vector3.one;
		print ("iiiii  再次点击显示录制按钮    ");
		if(LoadingPanel._instance.showRedBallCoroutine)
		{
			ContentManager._instance.StopCoroutine("waitShowRedButton");
			LoadingPanel._instance.showRedBallCoroutine = false;
		}
		
		RedBallButton._instance.showButton(false);
		
		Hashtable noteJson = new Hashtable();
		noteJson.Add ("name", "Reco");
		Hashtable parms = new Hashtable ();
		noteJson.Add ("body", parms);
		string jsonString = JSON.JsonEncode (noteJson);
		CFramework.CSingleton<CALMEZONativelyInteract>.Instance ().PushAV (jsonString);
		
		// Unlike the timeout path, a tap also calls CloseFatherBtnClick with Sticking.
		UIManager._instance.CloseFatherBtnClick(ShowVideoWay.Sticking);
	}
	public void ResetCAPTimeBtn()
	{
		hintTextBtn.SetActive(false);
		hintText.gameObject.SetActive(false);
		timer = 0;
		ScanCAP._instance.clickCAPBtn = false;
		NormalCAP._instance.clickCAPBtn = false;
		fillImage.GetComponent<Image>().fillAmount = 1;
	}
	/// <summary>
	/// Tapping the hint during the first 2 seconds cancels the recording; the hint button hides and
	/// this button is disabled, so neither can be tapped during the 2 second wait.
	/// </summary>
	public void OnClickHintTextBtn()
	{
		hintText.gameObject.SetActive (true);
		hintTextBtn.SetActive (false);
		if(LoadingPanel._instance.showRedBallCoroutine)
		{
			ContentManager._instance.StopCoroutine("waitShowRedButton");
			LoadingPanel._instance.showRedBallCoroutine = false;
		}
		RedBallButton._instance.showButton(false);

		ScanCAP._instance.clickCAPBtn = false;
		NormalCAP._instance.clickCAPBtn = false;

		gameObject.GetComponent<Button> ().interactable = false;

		StartCoroutine ("CAPTimeShort");
	}
	/// <summary>
	/// Recording keeps running through the 2 second wait; ResetCAPTimeBtn, CloseFatherBtnClick and
	/// StopRecording then follow in that order.
	/// </summary>
	public IEnumerator CAPTimeShort()
	{
		yield return new WaitForSeconds (2);

		ResetCAPTimeBtn ();

		UIManager._instance.CloseFatherBtnClick (ShowVideoWay.Sticking);
		Everyplay.StopRecording();
	}
}
