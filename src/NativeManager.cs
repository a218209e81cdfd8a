using System.Collections;
using System.Collections.Generic;
using CFramework;

/// <summary>
/// Sends the native app messages {"name":..,"body":{..}} through PushAV.
/// </summary>
public class NativeManager : Singleton<NativeManager>
{
	private NativeManager()
	{
	}

	public void SendMessageToNative(string name, Dictionary<string, string> body)
	{
		Hashtable parms = new Hashtable();
		if (body != null)
		{
			foreach (KeyValuePair<string, string> item in body)
			{
				parms.Add(item.Key, item.Value);
			}
		}
		Hashtable noteJson = new Hashtable();
		noteJson.Add("name", name);
		noteJson.Add("body", parms);
		CSingleton<CALMEZONativelyInteract>.Instance().PushAV(JSON.JsonEncode(noteJson));
	}

	/// <summary>
	/// Tells the native app that back was pressed.
	/// </summary>
	public void clickBackBTN()
	{
		SendMessageToNative("Back", null);
	}
}
