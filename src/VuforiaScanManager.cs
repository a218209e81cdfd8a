using UnityEngine;

/// <summary>
/// Cloud recognition on and off, as YXFunction does it.
/// </summary>
public class VuforiaScanManager : MonoBehaviour
{
	public static void OpenCloudReco()
	{
		CFramework.CSingleton<YXFunction>.Instance().OpenCloudReco();
	}

	public static void CloseCloudReco()
	{
		CFramework.CSingleton<YXFunction>.Instance().CloseCloudReco();
	}
}
