using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// While the code field is edited, cloud recognition is closed every frame until editing ends.
/// </summary>
public class PassWordInputField : MonoBehaviour {
	private GameObject placeholder;
	private bool clickInputField = false;
	private int temp = 0;

	void Start()
	{
		placeholder = transform.FindChild ("Placeholder").gameObject;
	}
	void Update () 
	{
		//用于上墙时关闭云识别（PC版扫描直接开启关闭会出ARCamera错误）
		// temp marks text already seen (or left by an ended edit), so the flag is set once when text
		// appears, not again after editing ends; an emptied field is seen afresh.
		if(placeholder.GetComponent<Text> ().enabled == false && temp == 0)
		{
			print("dianjile");
			clickInputField = true;
			temp = 1;
		}
		else if(placeholder.GetComponent<Text> ().enabled)
		{
			temp = 0;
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
		temp = 1;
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
