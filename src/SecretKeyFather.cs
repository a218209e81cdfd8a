/*
 * Toggles a secret-key input panel with an Animator. Awake finds the mask, input field and confirm
 * button by path, hides the panel, disables the Animator and wires the three buttons. Opening
 * activates the panel and sets PlayForward. Closing, by a second tap or the confirm button, goes
 * through ResetAnimator, which sets PlayBack and leaves the objects active. Tapping the field
 * sends its text to the native keyboard call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretKeyFather : MonoBehaviour {
	public static SecretKeyFather _instance;

	private bool isclick = false;

	private GameObject secretKeyInputFieldMask;
	private GameObject secretKeyInputField;

	private Animator ani;
	private GameObject sureBtn;
	
	public Text text;
	void Awake () 
	{
		_instance = this;
		// Find only returns active objects, so these must be active in the scene before this Awake
		// deactivates them.
		secretKeyInputFieldMask = GameObject.Find ("Canvas/SecretKeyInputFieldMask");
		secretKeyInputField = GameObject.Find ("Canvas/SecretKeyInputFieldMask/SecretKeyInputField");
		sureBtn = GameObject.Find ("Canvas/SecretKeyInputFieldMask/SecretKeyInputField/SureBtn");
		ani = secretKeyInputField.GetComponent <Animator> ();
	
		secretKeyInputFieldMask.SetActive (false);
		secretKeyInputField.SetActive (false);
		ani.enabled = false;
		gameObject.GetComponent<Button> ().onClick.AddListener (() => { OnClickSecretKeyFather();});
		sureBtn.GetComponent<Button> ().onClick.AddListener (() => { OnClickSureBtn();});
		secretKeyInputField.GetComponent<Button> ().onClick.AddListener (() => { ClickSecretKeyInputFieldBtn();});
	}
	
	public void OnClickSecretKeyFather()
	{
		isclick = !isclick;
		if (isclick) {
			secretKeyInputFieldMask.SetActive (true);
			secretKeyInputField.SetActive (true);
			ani.enabled = true;
			ani.SetBool ("PlayForward", isclick);
			ani.SetBool ("PlayBack", !isclick);
		} else {
			ResetAnimator ();
		}
	}
	public void OnClickSureBtn()
	{
		print ("click OnClickSureBtn");
		ResetAnimator ();
	}
	public void ResetAnimator()
	{
		ani.SetBool ("PlayForward", false);
		ani.SetBool ("PlayBack", true);
		isclick = false;
	}
	public void ClickSecretKeyInputFieldBtn()
	{
		print ("qqqqqClickSecretKeyInputFieldBtn");
		//打开键盘回调
		print ("qqqqqClickSecretKeyInputFieldBtn  word  " + text.text);
		CFramework.CSingleton<CALMEZONativelyInteract>.Instance ().GetAndroidKeyboard (text.text);
	}
}
