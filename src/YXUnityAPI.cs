/*
 * Receives string messages from the native side and routes them. NStartUnity parses a scene number
 * and either loads a scene or forwards to YXUnityAPIHandler. NDismissAV parses a JSON model and,
 * depending on its name, reloads CALMEZO, calls UIManager.CloseFatherBtnClick or closes the web
 * view. CloseSecret copies a secret into a UI text and sets a flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class YXUnityAPI : MonoBehaviour
{
	public GameObject text;

	public bool secretTrue;

	private void Awake()
	{
	}
		
	public void NStartUnity(string sceneNum)
	{
		Debug.Log ("start cccccccccccc " + sceneNum);

		// int.Parse throws on a non-numeric string. Numbers other than 1 and 2 fall to the default
		// case and do nothing.
		int num = int.Parse(sceneNum);
		Debug.Log ("start ddddddddddddddddd " + num);

		switch (num)
		{
		    case 1: 
		        // The "First" flag is set by SceneManagerScript on Awake, so the first start after
		        // CALMEZO loads reloads the scene once and later starts resume it in place.
		        if ( PlayerPrefs.GetString("Name") =="First")
		        {
		            PlayerPrefs.SetString("Name","Second");
		            UnityEngine.SceneManagement.SceneManager.LoadScene("CALMEZO");
		        }
		        else
		        {
		            CFramework.CMonoSingleton<YXUnityAPIHandler>.Instance().StartUnity(num);
		        }		
		        break;
				case 2: 
						UnityEngine.SceneManagement.SceneManager.LoadScene("GRYO");
						break;
				default: 
						break;
	 	}

		Debug.Log ("startaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
		Debug.Log ("startbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
	}
		
	public void NCloseWeb()
	{		
		CFramework.CMonoSingleton<YXUnityAPIHandler>.Instance().CloseWeb();
	}

	public void NDismissAV(string parm)
	{
		Debug.Log ("OKOKOK~ NDismissAVNDismissAV" + parm);
		CALMEZONativeBaseModel nativeModel = JsonUtility.FromJson<CALMEZONativeBaseModel>(parm);
		Debug.Log ("CALMEZONativeModelname _" + nativeModel.name);
		// Names other than the four handled here, and LogView with any other lastView, are
		// ignored.
		if (nativeModel.name == "Camera") 
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("CALMEZO");			
		} 
		else if (nativeModel.name == "Photo") 
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("CALMEZO");			
		}
		else if (nativeModel.name == "StartVideo") 
		{
			print ("OKOKOK~ NDismissAVNDismissAV11111111111111");
			UIManager._instance.CloseFatherBtnClick (ShowVideoWay.LeaveCard);
			print ("OKOKOK~ NDismissAVNDismissAV11111111111111");
		}
		else if (nativeModel.name == "LogView") 
		{
			Debug.Log ("asdasdas +  _  " + nativeModel.body.lastView + "  " + nativeModel.body.lastView.GetType ());
			if (nativeModel.body.lastView == "hongbao") 
			{
				CFramework.CMonoSingleton<YXUnityAPIHandler>.Instance().CloseWeb();
			} 
		    else if (nativeModel.body.lastView == "Photo")
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene("CALMEZO");			
			}
			else if (nativeModel.body.lastView == "Camera")
			{
				print ("rrrrrrrr xxxxxxxdevuser ");
				UnityEngine.SceneManagement.SceneManager.LoadScene("CALMEZO");			
			}
					
		}	
	}

	public void CloseSecret(string json) 
	{
		SecretModel sm = JsonUtility.FromJson<SecretModel>(json);
		// A null secret leaves the text unchanged, and type values other than True and False leave
		// secretTrue as it was.
		if (sm.secret != null)
		{
			text.GetComponent<Text>().text = sm.secret;
		}
		if (sm.type == "True")
		{
			secretTrue = true;
		} 
		else if (sm.type == "False")
		{
			secretTrue = false;
		}
	} 
} 
