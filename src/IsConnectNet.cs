using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a no-network hint every frame until the user dismisses it once; after that it is never
/// shown again in this instance.
/// </summary>
public class IsConnectNet : MonoBehaviour {
	//UI-Text
	public Text hintInfo;
	//点击过
	private bool knowHaveClick = false;
	// Use this for initialization
	void Start () 
	{
		hintInfo.GetComponent<Button> ().onClick.AddListener (delegate {
			//隐藏text
			hintInfo.gameObject.SetActive(false);
			//点击过
			knowHaveClick = true;
		});
		hintInfo.gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () 
	{
		//判断是否点击过（解决不在点击时一直循环）
		if (knowHaveClick) 
		{
			return ;
		}
		//判断是否有网络
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			hintInfo.gameObject.SetActive(true);
			hintInfo.text = "没有连网";
		} 
		else 
		{
			hintInfo.gameObject.SetActive(false);
			hintInfo.text = string.Empty;
		}
	}
}
