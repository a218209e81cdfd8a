using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's log-in text: a click opens the log-in screen.
/// </summary>
public class LogBTN : MonoBehaviour
{
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(() => { ClickLogBTN(); });
	}

	public void ClickLogBTN()
	{
		GUIManager.Instance().RequstFirstUI(GUIDefine.GUIEnum.eLogIn, null);
	}
}
