/*
 * Handles entry of an eight-character secret key. Update swaps the save button's sprite by input
 * length. Save rejects short keys locally, then asks YXNet.GetSecretKeyData and records the
 * outcome in PlayerPrefs. A correct key shows a hint and closes the panel 1.6 seconds later
 * through OnClickCloseBtn, which returns the GUI to scanning. ShowHintGo and HideHintGo display a
 * sized hint image with text for 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecretKeyBTN : MonoBehaviour {
	public static SecretKeyBTN _instance;

	public Sprite[] saveImages;
	public Sprite[] hintImages;
	public Button secretKeyBtnFather;
	public GameObject PasswordCanvas;
	public Button closeBtn;
	public Button saveBtn;
	public InputField secretKeyInputField;
	public Image hintImage;
	public Text hintText;
	/// <summary>
	/// Holds the result of the last save. OnClickCloseBtn keeps the typed key only while this is
	/// true.
	/// </summary>
	private bool passwordTrue;

	void Awake () {
		_instance = this;

		closeBtn.onClick.AddListener (() => {
			OnClickCloseBtn ();
		});
		saveBtn.onClick.AddListener (() => {
			OnClickSaveBtn (secretKeyInputField.text);
		});
	
	}

	void Update () {

		// Exactly 8 characters selects saveImages[0]; any other length selects saveImages[1]. The
		// array needs at least two entries.
		if(secretKeyInputField.text.Length==8){
			saveBtn.GetComponent<Image>().sprite = saveImages[0];
		}else{
			saveBtn.GetComponent<Image>().sprite = saveImages[1];
		}
		
	}

	public void OnClickSecretKeyBtnFather()
	{
		PasswordCanvas.SetActive (true);
	}

	public void OnClickCloseBtn()
	{
		// GUIManager is switched to the scanning state before the panel is hidden.
		CFramework.MonoSingleton<GUIManager>.Instance().SetMainUIState(MainUIControl.MainUIStateMachine.Scanning);

		PasswordCanvas.SetActive (false);

		if (passwordTrue == false) {
			ResetInputField(secretKeyInputField);
		} else {

		}
	}

	public void OnClickSaveBtn(string str)
	{
		// Only keys shorter than 8 are rejected here. Longer input still goes to the server.
		if (VerifyStr (8, str, "密令不足8位") != string.Empty) {
			passwordTrue = false;

			PlayerPrefs.SetString("VerificationSecretKey","Flase");
			hintText.fontSize = 28;
			ShowHintGo(2,"密令不足8位");
			return;
		}
		CFramework.Singleton<YXNet>.Instance().GetSecretKeyData(str, response =>
			{
				// Success needs both result 1 and body.validate equal to the string "true".
				// Anything else takes the failure branch.
				if (response.result == 1 && response.body.validate == "true") {
					print ("密令输入正确");
					passwordTrue = true;
					
					PlayerPrefs.SetString("VerificationSecretKey","True");
					
					// The video URL, its size string and the key are stored for later readers of
					// PlayerPrefs.
					PlayerPrefs.SetString("SecretKeyVideoUrl",response.body.video_url);
					
					PlayerPrefs.SetString("SecretKeyVideoWH",response.body.video_wh);
					
					PlayerPrefs.SetString("SecretKey",str);
										hintText.fontSize = 28;
					ShowHintGo(2,"密令正确");
					StartCoroutine(AutoCloseSecretPanel());
				} else {
					print ("密令输入错误");
					passwordTrue = false;
					
					PlayerPrefs.SetString("VerificationSecretKey","Flase");
					
					// On rejection the stored key is overwritten, so an earlier accepted key is
					// not kept.
					PlayerPrefs.SetString("SecretKey","错误");
										hintText.fontSize = 28;
										ShowHintGo(2,"密令错误");
					return;
				}
			});
	}

	public string VerifyStr(int num,string input,string outstring)  
	{  
		
		if (input.Length < num) {
			return outstring;
		}
		return string.Empty;
		
	}

	public void ResetInputField(InputField inputFieldTemp)
	{
		
		inputFieldTemp.text = string.Empty;
	}


	/// <summary>
	/// Indexes 0 to 2 resize the image to the chosen sprite's texture size in pixels. Any other
	/// index keeps the previous sprite and size. Callers in this class pass 2.
	/// </summary>
	public void ShowHintGo(int imageIndex,string str)
	{
		hintImage.gameObject.transform.localScale = Vector3.one;
		if (imageIndex == 0) {
			int width = hintImages[0].texture.width;
			int height = hintImages[0].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image> ().sprite = hintImages [0];
		}else if(imageIndex == 1){
			int width = hintImages[1].texture.width;
			int height = hintImages[1].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image> ().sprite = hintImages [1];
		}else if(imageIndex == 2){
			int width = hintImages[2].texture.width;
			int height = hintImages[2].texture.height;
			hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
			hintImage.GetComponent<Image> ().sprite = hintImages [2];
		}

		hintText.text = str;

		// Stopping the pending hide by name gives the new hint a full 1.5 seconds. Stopping by
		// name only works because the coroutine is also started by its name.
		StopCoroutine("HideHintGo");
		StartCoroutine("HideHintGo");
	}

	IEnumerator HideHintGo()
	{
		yield return new WaitForSeconds(1.5f);
		hintImage.gameObject.transform.localScale = Vector3.zero;

		hintText.text = string.Empty;
	}


	IEnumerator AutoCloseSecretPanel()
	{
		// 1.6 seconds is just over the 1.5-second hint, so the hint is hidden before the panel
		// closes.
		yield return new WaitForSeconds(1.6f);
		OnClickCloseBtn();
	}

}
