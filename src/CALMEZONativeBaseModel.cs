using System;

/// <summary>
/// Message of the native app to NDismissAV, filled by JsonUtility.
/// </summary>
[Serializable]
public class CALMEZONativeBaseModel
{
	public string name;
	public Body body;

	[Serializable]
	public class Body
	{
		public string lastView;
	}
}
