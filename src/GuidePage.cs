/*
 * Shows a one-time guide overlay. Tapping it starts cloud scanning through HintPanel, stores Once
 * under GuidePage so ClickHintPanel skips it later, and destroys the overlay.
 */
using UnityEngine;

public class GuidePage : MonoBehaviour
{
	//for singleton
	public static GuidePage _instance;

	void Awake () 
	{
		_instance = this;

		gameObject.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			//做相应改变
			HintPanel._instance.OpenScanLine ();
			//记录第一次打开（下次不打开）
			PlayerPrefs.SetString ("GuidePage",@"Once");
			Destroy(gameObject);
		});
	}
	public void ShowGuidePage()
	{
		gameObject.transform.localScale = Vector3.one;
	}
}
