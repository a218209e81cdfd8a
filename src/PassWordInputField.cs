using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// While the code field is edited, cloud recognition is closed every frame until editing ends.
/// </summary>
public class PassWordInputField : MonoBehaviour {
	private GameObject placeholder;
	private bool clickInputField = false;
	private bool textSeen = false;

	void Start()
	{
		placeholder = transform.FindChild ("Placeholder").gameObject;
	}
	void Update () 
	{
		//用于上墙时关闭云识别（PC版扫描直接开启关闭会出ARCamera错误）
		// textSeen marks text already seen (or left by an ended edit), so the flag is set once when
		// text appears, not again after editing ends; an emptied field is seen afresh.
		if(placeholder.GetComponent<Text> ().enabled == false && !textSeen)
		{
			print("dianjile");
			clickInputField = true;
			textSeen = true;
		}
		else if(placeholder.GetComponent<Text> ().enabled)
		{
			textSeen = false;
		}
		if (clickInputField) 
		{
			CFramework.CSingleton<YXFunction> .Instance().CloseCloudReco();
		}

	}
	public void OnValueChanged()
	{
		print ("onvalue changed");
	}
	public void OnEndEdit()
	{
		print ("on end edit");
		clickInputField = false;
		textSeen = true;
	}


	public void CloseClound()
	{
		CFramework.CSingleton<YXFunction>.Instance ().CloseCloudReco();
	}
	public void StartClound()
	{
		CFramework.CSingleton<YXFunction>.Instance ().OpenCloudReco();
	}
}
