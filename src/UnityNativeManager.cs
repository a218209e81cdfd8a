using UnityEngine;
using CFramework;

/// <summary>
/// Camera scene: opens the pendant UI and hands it the native app's messages.
/// </summary>
public class UnityNativeManager : MonoBehaviour
{
	GameObject modelRoot;

	void Awake()
	{
		CSingleton<YXNet>.Instance().GetRecordPermission((bool permission) => {
			YXConfigurationManager.recordPermission = permission;
			// the pendant UI reads the permission when it opens
			GUIManager.Instance().RequstFirstUI(GUIDefine.GUIEnum.ePendant, null);
		});
	}

	public void SetModelRoot(GameObject go)
	{
		modelRoot = go;
	}

	/// <summary>
	/// Called by the native app (UnitySendMessage) with "NativeBack" or "StartRecord".
	/// </summary>
	public void NativeMessage(string message)
	{
		GUIManager.Instance().UpDateUI(GUIDefine.GUIEnum.ePendant, message);
	}
}
