/*
 * Calls the native manager's CloseUnity with 0, then loads the 0_Launch scene.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public void Click()
	{		 
		CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().CloseUnity(0);
		UnityEngine.SceneManagement.SceneManager.LoadScene("0_Launch");
	}
}
