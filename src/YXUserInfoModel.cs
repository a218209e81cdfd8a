using System;

/// <summary>
/// Answer of log-in and register, filled by JsonUtility.
/// </summary>
[Serializable]
public class YXUserInfoModel
{
	public int result;
	public string message;
	public Body body;

	[Serializable]
	public class Body
	{
		public string uid;
		public string phone;
		public string nick;
		public string img_url;
		public string invite_code;
	}
}
