/*
 * Drives a bottom tab bar. The bar starts hidden at zero scale and appears through ShowBottomMenu,
 * while the tab buttons only write the shared state field. Each frame UpdateState reads that field
 * and recolours the Discover, Scan and User icons and labels, so the highlight follows the state
 * on the next Update rather than inside a handler. Each click handler first ends a running
 * NormalCAP recording, and the Discover and User handlers then hand control to the native side.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomMenu : MonoBehaviour {
	/// <summary>
	/// Set in Awake; HintPanel reaches ShowBottomMenu through it, so it is null until this object
	/// has woken.
	/// </summary>
	public static BottomMenu _instance;
	public GameObject scan;
	public GameObject discover;
	public GameObject user;
	public GameObject scanText;
	public GameObject discoverText;
	public GameObject userText;
	/// <summary>
	/// Start reads elements 0, 1 and 3, so the array needs at least four entries; element 2 gets no
	/// listener here.
	/// </summary>
	public GameObject[] btnFathers;

	[HideInInspector]
	public BottomMenuState state;
	void Awake () 
	{
		_instance = this;
		// Zero scale hides the bar but keeps the object active, so Update keeps recolouring it
		// until ShowBottomMenu sets scale one.
		gameObject.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}
	// Use this for initialization
	void Start () 
	{
		btnFathers [0].GetComponent<Button> ().onClick.AddListener (() => { OnDiscoverClick ();});
		btnFathers [1].GetComponent<Button> ().onClick.AddListener (() => { OnScanState ();});
		btnFathers [3].GetComponent<Button> ().onClick.AddListener (() => { OnUserClick ();});
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateState ();
	}
	public void ShowBottomMenu()
	{
		gameObject.GetComponent<RectTransform> ().localScale = Vector3.one;
	}
	public void HideBottomMenu()
	{
		gameObject.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}
	public void OnDiscoverClick()
	{
		// A running NormalCAP recording is ended before the tab changes; when clickCAPBtn is
		// false, EndCAP is skipped.
		if(NormalCAP._instance.clickCAPBtn)
		{
			NormalCAP._instance.EndCAP();
		}
		state = BottomMenuState.Discover;
		// Discover and User hand control back to the native app through CloseUnity, with 0 and 4
		// (the personal centre) as the codes.
		CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().CloseUnity (0);
	}
	public void OnUserClick()
	{
		if(NormalCAP._instance.clickCAPBtn)
		{
			NormalCAP._instance.EndCAP();
		}
		state = BottomMenuState.User;
		CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().CloseUnity (4);
	}
	public void OnSpaceTimeClick()
	{
		if(NormalCAP._instance.clickCAPBtn)
		{
			NormalCAP._instance.EndCAP();
		}
		// SpaceTime matches none of the three tabs, so UpdateState turns all of them grey.
		state = BottomMenuState.SpaceTime;
	}
	public void OnScanState()
	{
		if(NormalCAP._instance.clickCAPBtn)
		{
			NormalCAP._instance.EndCAP();
		}
		// Scan stays inside Unity: only the highlight changes, with no CloseUnity call.
		state = BottomMenuState.Scan;
	}
	private void UpdateState()
	{
		// The selected tab gets RGB (0,216,173)/255, about (0, 0.85, 0.68). The others get
		// 221/255, about 0.87 on each channel. All use full alpha.
		switch (state) {
		case BottomMenuState.Scan:
			discover.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scan.GetComponent<Image> ().color = new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			user.GetComponent<Image> ().color =  new Color (221f / 255, 221f / 255, 221f / 255, 1f);

			discoverText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scanText.GetComponent<Text>().color = new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			userText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			break;
		case BottomMenuState.Discover:
			discover.GetComponent<Image> ().color = new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			scan.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			user.GetComponent<Image> ().color =  new Color (221f / 255, 221f / 255, 221f / 255, 1f);

			discoverText.GetComponent<Text>().color = new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			scanText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			userText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			break;
		case BottomMenuState.User:
			discover.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scan.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			user.GetComponent<Image> ().color =  new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			
			discoverText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scanText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			userText.GetComponent<Text>().color = new Color (0f / 255, 216f / 255, 173f / 255, 1f);
			break;
		case BottomMenuState.SpaceTime:
			discover.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scan.GetComponent<Image> ().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			user.GetComponent<Image> ().color =  new Color (221f / 255, 221f / 255, 221f / 255, 1f);

			discoverText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			scanText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			userText.GetComponent<Text>().color = new Color (221f / 255, 221f / 255, 221f / 255, 1f);
			break;
		// Other and any unlisted value leave the last colours as they were.
		case BottomMenuState.Other:
			break;
		default:
			break;
		}
	
	}
}
